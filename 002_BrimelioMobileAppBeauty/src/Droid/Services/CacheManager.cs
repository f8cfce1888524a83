/*
 * Android ICacheManager over files in the app data directory, with every file name resolved
 * through PathOf.
 */
using System.IO;
using Brimelio.MobileApp.Beauty.Droid.Services;
using Brimelio.MobileApp.Beauty.Interfaces;
using Xamarin.Essentials;
using Xamarin.Forms;

[assembly: Dependency(typeof(CacheManager))]
namespace Brimelio.MobileApp.Beauty.Droid.Services
{
    /// <summary>
    /// Files in the app's data folder; a missing file reads as null.
    /// </summary>
    public class CacheManager : ICacheManager
    {
        static string PathOf(string fileName) => Path.Combine(FileSystem.AppDataDirectory, fileName);

        public string ReadString(string fileName)
        {
            // Checking first makes a missing file return null instead of throwing from
            // ReadAllText.
            return FileExists(fileName) ? File.ReadAllText(PathOf(fileName)) : null;
        }

        public string ReadStringV2(string fileName)
        {
            // Gives the same result as ReadString.
            return ReadString(fileName);
        }

        public bool FileExists(string fileName)
        {
            return File.Exists(PathOf(fileName));
        }

        public void DeleteOldFile(string fileName)
        {
            // A missing file is skipped.
            if (FileExists(fileName))
            {
                File.Delete(PathOf(fileName));
            }
        }
    }
}

/*
 * File-name-keyed access to cached text: two read variants, existence check, deletion.
 */
namespace Brimelio.MobileApp.Beauty.Interfaces
{
    public interface ICacheManager
    {
        string ReadString(string fileName);

        string ReadStringV2(string fileName);

        bool FileExists(string fileName);

        void DeleteOldFile(string fileName);
    }
}

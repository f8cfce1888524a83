/*
 * Compares the installed app version with the store's latest one and opens the store page. The
 * store number is fetched through Plugin.LatestVersion by package name.
 */
using System;
using System.Threading.Tasks;
using Brimelio.MobileApp.Beauty.Droid.Services;
using Brimelio.MobileApp.Beauty.Interfaces;
using Xamarin.Essentials;
using Xamarin.Forms;

[assembly: Dependency(typeof(LatestVersion))]
namespace Brimelio.MobileApp.Beauty.Droid.Services
{
    /// <summary>
    /// The installed version against the store's latest one, which the store's lookup gives.
    /// </summary>
    public class LatestVersion : ILatestVersion
    {
        public string InstalledVersionNumber => AppInfo.VersionString;

        public async Task<bool> IsUsingLatestVersion()
        {
            var latest = await GetLatestVersionNumber();
            // No store number counts as up to date. Version compares part by part as numbers, e.g.
            // installed 1.4.2 against store 1.10.0 compares 4 with 10, so the result is false. A
            // string that isn't dotted numbers makes Version.Parse throw.
            return string.IsNullOrEmpty(latest) || Version.Parse(InstalledVersionNumber) >= Version.Parse(latest);
        }

        public Task<string> GetLatestVersionNumber()
        {
            return GetLatestVersionNumber(AppInfo.PackageName);
        }

        public Task<string> GetLatestVersionNumber(string appName)
        {
            return Plugin.LatestVersion.CrossLatestVersion.Current.GetLatestVersionNumber(appName);
        }

        public Task OpenAppInStore()
        {
            return OpenAppInStore(AppInfo.Name, AppInfo.PackageName);
        }

        public Task OpenAppInStore(string appName, string appId)
        {
            // Opens the Play Store details page through a market URI for the given package id.
            return Launcher.OpenAsync(new Uri("market://details?id=" + appId));
        }
    }
}

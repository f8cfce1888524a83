using System;
using System.Threading.Tasks;
using Brimelio.MobileApp.Beauty.Droid.Services;
using Brimelio.MobileApp.Beauty.Interfaces;
using Phone;
using Xamarin.Forms;

[assembly: Dependency(typeof(AppShare))]
namespace Brimelio.MobileApp.Beauty.Droid.Services
{
    /// <summary>
    /// Maps, other apps, the notifications permission and the app's version, through the phone.
    /// </summary>
    public class AppShare : IAppShare
    {
        const string NotificationsPermission = "android.permission.POST_NOTIFICATIONS";

        public void OpenMap(string destinationAddress)
        {
            PhoneDevice.Show("[maps] " + Uri.UnescapeDataString(destinationAddress ?? ""));
        }

        /// <summary>
        /// Starts the app by its package name; false when the phone does not have it.
        /// </summary>
        public bool OpenApp(string url, string failureMessage, string packageName)
        {
            if (!PhoneDevice.InstalledPackages.Contains(packageName))
            {
                return false;
            }

            PhoneDevice.Show($"[app] {packageName} {url}");
            return true;
        }

        public bool NotificationsPermissionEnabled()
        {
            return PhoneDevice.HasPermission(NotificationsPermission);
        }

        public Task<bool> RequestNotificationPermission(string message)
        {
            return PhoneDevice.RequestPermission(NotificationsPermission, message);
        }

        public string BaseUrl()
        {
            return "file:///android_asset/";
        }

        public string CurrentVersion()
        {
            return Xamarin.Essentials.AppInfo.VersionString;
        }
    }
}

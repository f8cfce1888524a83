using System.Threading.Tasks;
using Android.Content;
using Brimelio.MobileApp.Beauty.Droid.Resources.helpers;
using Brimelio.MobileApp.Beauty.Droid.Services;
using Brimelio.MobileApp.Beauty.Interfaces;
using Xamarin.Essentials;
using Xamarin.Forms;

[assembly: Dependency(typeof(AppShare))]
namespace Brimelio.MobileApp.Beauty.Droid.Services
{
    /// <summary>
    /// Maps, other apps, the notifications permission and the app's version.
    /// </summary>
    public class AppShare : IAppShare
    {
        /// <summary>
        /// Android 13's runtime permission for notifications.
        /// </summary>
        public class PostNotifications : Permissions.BasePlatformPermission
        {
            public override (string androidPermission, bool isRuntime)[] RequiredPermissions =>
                new[] { ("android.permission.POST_NOTIFICATIONS", true) };
        }

        /// <summary>
        /// The address (already escaped) in the maps app.
        /// </summary>
        public void OpenMap(string destinationAddress)
        {
            StartActivity(new Intent(Intent.ActionView, Android.Net.Uri.Parse("geo:0,0?q=" + destinationAddress)));
        }

        /// <summary>
        /// Opens the url in the app of the package; false when the phone does not have it.
        /// </summary>
        public bool OpenApp(string url, string failureMessage, string packageName)
        {
            try
            {
                StartActivity(new Intent(Intent.ActionView, Android.Net.Uri.Parse(url)).SetPackage(packageName));
                return true;
            }
            catch (ActivityNotFoundException)
            {
                return false;
            }
        }

        public bool NotificationsPermissionEnabled()
        {
            return new PostNotifications().CheckStatusAsync().Result == PermissionStatus.Granted;
        }

        /// <summary>
        /// The system's dialog asks; the message is the app's own text, shown by the caller when refused.
        /// </summary>
        public async Task<bool> RequestNotificationPermission(string message)
        {
            return await Permissions.RequestAsync<PostNotifications>() == PermissionStatus.Granted;
        }

        public string BaseUrl()
        {
            return "file:///android_asset/";
        }

        public string CurrentVersion()
        {
            return AppInfo.VersionString;
        }

        static void StartActivity(Intent intent)
        {
            Core.MainContext.StartActivity(intent.AddFlags(ActivityFlags.NewTask));
        }
    }
}

// Stand-in for Xamarin.Essentials on the phone: AppInfo and the Android-only Platform hooks the activity calls.
using Android.App;
using Android.OS;
using Phone;

namespace Xamarin.Essentials
{
    public static class AppInfo
    {
        public static string VersionString => PhoneDevice.AppVersion;

        public static string PackageName => PhoneDevice.PackageName;

        public static string Name => PhoneDevice.AppLabel;

        public static void ShowSettingsUI() => PhoneDevice.Show("[settings] app settings");
    }

    public static class Platform
    {
        // The phone's Essentials keep no activity: nothing here asks for one.
        public static void Init(Activity activity, Bundle bundle) { }

        // The phone's permission dialog answers the request itself, so there is nothing to complete here.
        public static void OnRequestPermissionsResult(int requestCode, string[] permissions, Android.Content.PM.Permission[] grantResults) { }
    }
}

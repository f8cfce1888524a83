// Stand-in for Xamarin.Essentials on the phone: AppInfo and the Android-only Platform hooks the activity calls.
using Android.App;
using Android.Content;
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
        static Activity currentActivity;

        public static Activity CurrentActivity => currentActivity;

        public static Context AppContext => Application.Instance;

        public static void Init(Activity activity, Bundle bundle) => currentActivity = activity;

        // The phone's permission dialog answers the request itself, so there is nothing to complete here.
        public static void OnRequestPermissionsResult(int requestCode, string[] permissions, Android.Content.PM.Permission[] grantResults) { }
    }
}

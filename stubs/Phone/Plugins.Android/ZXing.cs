// Stand-in for ZXing.Net.Mobile (Android part) on the phone: Platform.Init and the permission results forwarding;
// the phone has no scanner, so there is nothing to set up and no request waits for a result.
using System;

namespace ZXing.Net.Mobile.Forms.Android
{
    public static class Platform
    {
        public static void Init() { }
    }
}

namespace ZXing.Net.Mobile.Android
{
    public static class PermissionsHandler
    {
        /// <summary>Forwarded permission results; none belongs to the scanner here.</summary>
        public static void OnRequestPermissionsResult(int requestCode, string[] permissions, global::Android.Content.PM.Permission[] grantResults)
        {
        }
    }
}

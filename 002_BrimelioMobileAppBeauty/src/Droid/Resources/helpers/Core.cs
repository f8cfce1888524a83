using Android.Content;

namespace Brimelio.MobileApp.Beauty.Droid.Resources.helpers
{
    /// <summary>
    /// The application context, kept by MainActivity for the platform services.
    /// </summary>
    public static class Core
    {
        public static Context MainContext { get; set; }
    }
}

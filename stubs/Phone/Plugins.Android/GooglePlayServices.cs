// Stand-in for Google Play services (Xamarin.GooglePlayServices.Basement, Android.Gms.Common) on the phone: the
// phone has Play services, so the availability check answers ConnectionResult.Success.
using Android.Content;

namespace Android.Gms.Common
{
    public class ConnectionResult : Java.Lang.Object
    {
        public const int Success = 0;
    }

    public class GoogleApiAvailability : Java.Lang.Object
    {
        static readonly GoogleApiAvailability s_instance = new GoogleApiAvailability();

        public static GoogleApiAvailability Instance => s_instance;

        public virtual int IsGooglePlayServicesAvailable(Context context) => ConnectionResult.Success;
    }
}

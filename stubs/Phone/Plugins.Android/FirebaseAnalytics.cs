// Stand-in for Firebase Analytics (Xamarin.Firebase.Analytics) on the phone: shows each logged event
// through Phone.PhoneDevice.Show as "[analytics] event NAME"; while collection is disabled events are dropped.
using Android.Content;
using Android.OS;
using Phone;

namespace Firebase.Analytics
{
    public sealed class FirebaseAnalytics : Java.Lang.Object
    {
        static readonly object s_sync = new object();
        static FirebaseAnalytics s_instance;

        bool _collectionEnabled = true;

        FirebaseAnalytics()
        {
        }

        public static FirebaseAnalytics GetInstance(Context context)
        {
            lock (s_sync)
                return s_instance ??= new FirebaseAnalytics();
        }

        public void SetAnalyticsCollectionEnabled(bool enabled)
        {
            lock (s_sync)
                _collectionEnabled = enabled;
        }

        public void LogEvent(string name, Bundle parameters)
        {
            lock (s_sync)
                if (!_collectionEnabled)
                    return;
            PhoneDevice.Show("[analytics] event " + name);
        }

        // Nothing on the phone shows the user id or properties.
        public void SetUserId(string id)
        {
        }

        public void SetUserProperty(string name, string value)
        {
        }
    }
}

// Stand-in for Firebase Analytics (Xamarin.Firebase.Analytics) on the phone: keeps the logged events and shows each
// through Phone.PhoneDevice.Show as "[analytics] event NAME"; while collection is disabled events are dropped.
using System.Collections.Generic;
using Android.App;
using Android.Content;
using Android.OS;
using Phone;

namespace Firebase.Analytics
{
    public sealed class FirebaseAnalytics : Java.Lang.Object
    {
        static readonly object s_sync = new object();
        static FirebaseAnalytics s_instance;

        readonly List<(string Name, Bundle Parameters)> _events = new List<(string Name, Bundle Parameters)>();
        readonly Dictionary<string, string> _userProperties = new Dictionary<string, string>();

        FirebaseAnalytics()
        {
        }

        public static FirebaseAnalytics GetInstance(Context context)
        {
            lock (s_sync)
                return s_instance ??= new FirebaseAnalytics();
        }

        public bool AnalyticsCollectionEnabled { get; private set; } = true;

        /// <summary>The events logged while collection was enabled, oldest first.</summary>
        public IReadOnlyList<(string Name, Bundle Parameters)> Events
        {
            get { lock (s_sync) return _events.ToArray(); }
        }

        public string UserId { get; private set; }

        public IReadOnlyDictionary<string, string> UserProperties
        {
            get { lock (s_sync) return new Dictionary<string, string>(_userProperties); }
        }

        public string CurrentScreen { get; private set; }

        public void SetAnalyticsCollectionEnabled(bool enabled)
        {
            lock (s_sync)
                AnalyticsCollectionEnabled = enabled;
        }

        public void LogEvent(string name, Bundle parameters)
        {
            lock (s_sync)
            {
                if (!AnalyticsCollectionEnabled)
                    return;
                _events.Add((name, parameters));
            }
            PhoneDevice.Show("[analytics] event " + name);
        }

        public void SetUserId(string id)
        {
            lock (s_sync)
                UserId = id;
        }

        public void SetUserProperty(string name, string value)
        {
            lock (s_sync)
            {
                if (value == null)
                    _userProperties.Remove(name);
                else
                    _userProperties[name] = value;
            }
        }

        public void SetCurrentScreen(Activity activity, string screenName, string screenClassOverride)
        {
            lock (s_sync)
                CurrentScreen = screenName;
        }
    }
}

/*
 * Forwards analytics calls to the Firebase Analytics instance of Core.MainContext. Every method
 * that reaches Firebase needs MainContext set first; AnalyticsSetup only reports whether it is.
 * The other methods' bool results do not come from Firebase: they return true once the call is
 * handed over.
 */
using System.Collections.Generic;
using Android.OS;
using Brimelio.MobileApp.Beauty.Droid.Resources.helpers;
using Brimelio.MobileApp.Beauty.Droid.Services;
using Brimelio.MobileApp.Beauty.Interfaces;
using Firebase.Analytics;
using Xamarin.Forms;

[assembly: Dependency(typeof(FirebaseAnalyticsService))]
namespace Brimelio.MobileApp.Beauty.Droid.Services
{
    /// <summary>
    /// Firebase analytics of the application context.
    /// </summary>
    public class FirebaseAnalyticsService : IFirebaseAnalyticsService
    {
        /// <summary>
        /// Looked up on every access rather than stored, so it follows whatever context MainContext
        /// holds at the time.
        /// </summary>
        static FirebaseAnalytics Analytics => FirebaseAnalytics.GetInstance(Core.MainContext);

        public bool AnalyticsSetup() => Core.MainContext != null;

        public bool AnalyticsEnable() => SetCollection(true);

        public bool AnalyticsDisable() => SetCollection(false);

        public bool AnalyticsSetId(string id)
        {
            Analytics.SetUserId(id);
            return true;
        }

        public bool AnalyticsSetUserProp(string prop, string value)
        {
            Analytics.SetUserProperty(prop, value);
            return true;
        }

        public bool AnalyticsLogEvent(string eventName, IDictionary<string, string> keyValues = null)
        {
            var bundle = new Bundle();
            // A null dictionary logs the event with an empty bundle.
            if (keyValues != null)
            {
                foreach (var keyValue in keyValues)
                {
                    // Every value is put as a string; a null value is stored as null under its
                    // key.
                    bundle.PutString(keyValue.Key, keyValue.Value);
                }
            }
            Analytics.LogEvent(eventName, bundle);
            return true;
        }

        public bool AnalyticsSendCurrentScreen(string screenName, string screenClass = null)
        {
            // Sent as an ordinary event, e.g. ("Home", null) logs screen_view with screen_name
            // "Home" and a null screen_class.
            return AnalyticsLogEvent("screen_view", new Dictionary<string, string> { { "screen_name", screenName }, { "screen_class", screenClass } });
        }

        static bool SetCollection(bool enabled)
        {
            Analytics.SetAnalyticsCollectionEnabled(enabled);
            return true;
        }
    }
}

// Stand-in for OneSignalSDK.Xamarin (not served by NuGet): the push client, only the members this app calls. Initialized
// (which the app does only once notifications are allowed), it subscribes the device with an id it makes once and keeps
// in the app's settings, as the service's SDK keeps it in the app's preferences; the host opens notifications.
using System;
using OneSignalSDK.Xamarin.Core;
using Plugin.Settings;

namespace OneSignalSDK.Xamarin
{
    public static class OneSignal
    {
        public static OneSignalClient Default { get; private set; } = new OneSignalClient();

        /// <summary>Host side: the client of a new process of the app.</summary>
        public static void Reset() => Default = new OneSignalClient();
    }
}

namespace OneSignalSDK.Xamarin.Core
{
    public delegate void NotificationOpenedDelegate(NotificationOpenedResult result);

    public delegate void PushSubscriptionStateChangedDelegate(PushSubscriptionState current, PushSubscriptionState previous);

    public class NotificationOpenedResult { }

    public class PushSubscriptionState
    {
        public bool isSubscribed { get; set; }
        public string userId { get; set; }
    }

    public class OneSignalClient
    {
        public string AppId { get; private set; }
        public string ExternalUserId { get; private set; }
        public bool RequiresPrivacyConsent { get; set; }
        public bool ShareLocation { get; set; }
        public PushSubscriptionState PushSubscriptionState { get; private set; } = new PushSubscriptionState();

        public event NotificationOpenedDelegate NotificationOpened;
        public event PushSubscriptionStateChangedDelegate PushSubscriptionStateChanged;

        public void Initialize(string appId)
        {
            AppId = appId;
            Console.WriteLine("[OneSignal] initialize " + appId);
            var userId = CrossSettings.Current.GetValueOrDefault("onesignal_user_id", null) ?? Guid.NewGuid().ToString();
            CrossSettings.Current.AddOrUpdateValue("onesignal_user_id", userId);
            PushSubscriptionState = new PushSubscriptionState { isSubscribed = true, userId = userId };
        }

        public void SetExternalUserId(string externalUserId) => ExternalUserId = externalUserId;

        /// <summary>Host side: the user opens a notification.</summary>
        public void OpenNotification() => NotificationOpened?.Invoke(new NotificationOpenedResult());
    }
}

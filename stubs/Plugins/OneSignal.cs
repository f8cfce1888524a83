// Stand-in for OneSignalSDK.Xamarin (not served by NuGet): a push client the host drives with Subscribe/OpenNotification, only the members this app calls.
using System;
using OneSignalSDK.Xamarin.Core;

namespace OneSignalSDK.Xamarin
{
    public static class OneSignal
    {
        public static OneSignalClient Default { get; } = new OneSignalClient();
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
        }

        public void SetExternalUserId(string externalUserId) => ExternalUserId = externalUserId;

        /// <summary>Host side: the device becomes subscribed with this id.</summary>
        public void Subscribe(string userId)
        {
            var previous = PushSubscriptionState;
            PushSubscriptionState = new PushSubscriptionState { isSubscribed = true, userId = userId };
            PushSubscriptionStateChanged?.Invoke(PushSubscriptionState, previous);
        }

        /// <summary>Host side: the user opens a notification.</summary>
        public void OpenNotification(NotificationOpenedResult result) => NotificationOpened?.Invoke(result ?? new NotificationOpenedResult());
    }
}

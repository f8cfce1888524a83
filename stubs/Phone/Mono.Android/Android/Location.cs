// Stand-in for Mono.Android (no Android here): the framework objects location services take and hand out (Location,
// Looper, Binder, Notification, PendingIntent, parcelable extras), implemented on the managed side of the phone.
using System;
using System.Collections.Generic;
using Android.Content;
using Android.OS;
using Android.Runtime;

namespace Android.Locations
{
    /// <summary>A geographic fix.</summary>
    public class Location : Java.Lang.Object
    {
        public Location(string provider) { Provider = provider; }

        public string Provider { get; }
        public double Latitude { get; set; }
        public double Longitude { get; set; }
    }
}

namespace Android.OS
{
    public interface IBinder : IJavaObject
    {
    }

    public interface IParcelable : IJavaObject
    {
    }

    public class Binder : Java.Lang.Object, IBinder
    {
        protected Binder(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
    }

    /// <summary>A thread's message loop: the phone has one, on its main thread.</summary>
    public sealed class Looper : Java.Lang.Object
    {
        Looper() { }

        public static Looper MainLooper { get; } = new Looper();

        /// <summary>Runs the action on the looper's thread (Android does this through a Handler).</summary>
        public void Post(Action action) => Phone.PhoneDevice.MainThread.Post(action);
    }

    public partial class Bundle
    {
        readonly Dictionary<string, IBinder> binders = new Dictionary<string, IBinder>();

        public void PutBinder(string key, IBinder value) => binders[key] = value;
        public IBinder GetBinder(string key) => binders.TryGetValue(key, out var value) ? value : null;
    }
}

namespace Android.Content
{
    public partial class Intent
    {
        readonly Dictionary<string, IParcelable> extras = new Dictionary<string, IParcelable>();

        public Intent PutExtra(string name, IParcelable value)
        {
            extras[name] = value;
            return this;
        }

        public Java.Lang.Object GetParcelableExtra(string name) => extras.TryGetValue(name, out var value) ? (Java.Lang.Object)value : null;
    }
}

namespace Android.App
{
    /// <summary>A notification; the phone shows it while a foreground service runs.</summary>
    public class Notification : Java.Lang.Object
    {
        public string Title { get; private set; }
        public string Text { get; private set; }

        public class Builder : Java.Lang.Object
        {
            readonly Notification notification = new Notification();

            public Builder(Context context) { }

            public Builder SetContentTitle(string title) { notification.Title = title; return this; }
            public Builder SetContentText(string text) { notification.Text = text; return this; }
            public Notification Build() => notification;
        }
    }

    [Flags]
    public enum PendingIntentFlags
    {
        UpdateCurrent = 134217728
    }

    /// <summary>An intent another process may send for the app; the phone has no broadcast receivers, so it keeps what was sent.</summary>
    public sealed class PendingIntent : Java.Lang.Object
    {
        readonly List<Intent> sent = new List<Intent>();

        PendingIntent() { }

        public static PendingIntent GetBroadcast(Context context, int requestCode, Intent intent, PendingIntentFlags flags) => new PendingIntent();

        public void Send(Context context, Result code, Intent intent)
        {
            lock (sent)
                sent.Add(intent);
        }

        /// <summary>The intents sent through it, oldest first.</summary>
        public IReadOnlyList<Intent> Sent
        {
            get { lock (sent) return sent.ToArray(); }
        }
    }
}

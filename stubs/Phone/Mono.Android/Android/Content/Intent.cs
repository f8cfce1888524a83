// Stand-in for Mono.Android (no Android here): Intent and Uri, as the app and the phone use them.
namespace Android.Content
{
    public partial class Intent : Java.Lang.Object
    {
        public const string ActionGetContent = "android.intent.action.GET_CONTENT";
        public const string ActionView = "android.intent.action.VIEW";

        public Intent() { }
        public Intent(string action, Android.Net.Uri uri) { Action = action; Data = uri; }

        public Android.Net.Uri Data { get; set; }
        public string Action { get; private set; }
        public string Type { get; private set; }
        public string Title { get; private set; }
        public string Package { get; private set; }

        public Intent SetType(string type) { Type = type; return this; }
        public Intent SetAction(string action) { Action = action; return this; }
        public Intent SetPackage(string packageName) { Package = packageName; return this; }
        /// <summary>The phone starts every app in a task of its own, so the flags change nothing.</summary>
        public Intent AddFlags(ActivityFlags flags) => this;

        /// <summary>The chooser shows the intent's apps under the title; the phone keeps the intent itself.</summary>
        public static Intent CreateChooser(Intent target, string title)
        {
            target.Title = title;
            return target;
        }
    }

    [System.Flags]
    public enum ActivityFlags
    {
        NewTask = 0x10000000
    }

    public class ActivityNotFoundException : System.Exception
    {
        public ActivityNotFoundException(string message) : base(message) { }
    }
}

namespace Android.Net
{
    public class Uri : Java.Lang.Object
    {
        readonly string text;
        Uri(string text) { this.text = text; }
        public static Uri Parse(string uriString) => new Uri(uriString);
        public override string ToString() => text;
    }
}

namespace Android.Content.PM
{
    public enum Permission
    {
        Denied = -1,
        Granted = 0
    }

    /// <summary>Configuration changes an activity handles itself.</summary>
    [System.Flags]
    public enum ConfigChanges
    {
        Orientation = 128, ScreenSize = 1024
    }

    public enum ScreenOrientation
    {
        Portrait = 1
    }
}

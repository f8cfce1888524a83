// Stand-in for Mono.Android (no Android here): Android.App and Android.Content basics, only what the app and the phone call.
using System;
using System.Linq;
using System.Threading.Tasks;
using Android.Content.Res;
using Android.OS;

namespace Android.Content
{
    public class Context : Java.Lang.Object
    {
        static readonly ContentResolver contentResolver = new ContentResolver();

        public virtual Context ApplicationContext => Android.App.Application.Instance;
        /// <summary>The application's resources, unless the context was made for another configuration.</summary>
        public virtual Resources Resources => ApplicationContext.Resources;
        public virtual ContentResolver ContentResolver => contentResolver;

        /// <summary>A new context whose resources have a copy of the configuration; this context is not changed.</summary>
        public virtual Context CreateConfigurationContext(Configuration overrideConfiguration) =>
            new Configured(this, new Resources(overrideConfiguration, Resources.DisplayMetrics));

        /// <summary>
        /// Starts the app that handles the intent, as the phone shows it: the package named, else the browser, maps,
        /// store, dialer, mail or messages by the data's scheme. ActivityNotFoundException when no app on the phone does.
        /// </summary>
        public void StartActivity(Intent intent)
        {
            var data = intent.Data?.ToString() ?? "";
            var scheme = data.Split(':')[0];
            string Query(string key) => System.Uri.UnescapeDataString(data.Substring(data.IndexOf(key + "=") + key.Length + 1));
            string shown = intent.Package != null ? (Phone.PhoneDevice.InstalledPackages.Contains(intent.Package) ? $"[app] {intent.Package} {data}" : null)
                : scheme == "http" || scheme == "https" ? "[browser] " + data
                : scheme == "geo" && data.Contains("q=") ? "[maps] " + Query("q")
                : scheme == "market" && data.Contains("id=") ? "[store] " + Query("id")
                : scheme == "tel" || scheme == "mailto" || scheme == "sms" ? "[app] " + data
                : null;
            if (shown == null)
                throw new ActivityNotFoundException($"No Activity found to handle Intent {{ act={intent.Action} dat={data} pkg={intent.Package} }}");
            Phone.PhoneDevice.Show(shown);
        }

        class Configured : ContextWrapper
        {
            readonly Resources resources;
            public Configured(Context @base, Resources resources) : base(@base) { this.resources = resources; }
            public override Resources Resources => resources;
        }
    }

    public class ContextWrapper : Context
    {
        public ContextWrapper() { }
        public ContextWrapper(Context @base) { BaseContext = @base; }

        public Context BaseContext { get; protected set; }
    }
}

namespace Android.App
{
    using Android.Content;

    /// <summary>The app's application object; one per process.</summary>
    public class Application : ContextWrapper
    {
        static Application instance;
        public static Application Instance => instance ??= new Application();
        public override Context ApplicationContext => this;

        Resources resources;
        public override Resources Resources => resources ??= new Resources(new Configuration(), Android.Util.DisplayMetrics.Device());
    }

    /// <summary>Marks an activity; the launcher starts the one with MainLauncher = true.</summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = false, Inherited = false)]
    public sealed class ActivityAttribute : Attribute
    {
        public string Label { get; set; }
        public string Theme { get; set; }
        public string Icon { get; set; }
        public bool MainLauncher { get; set; }
        public Android.Content.PM.ConfigChanges ConfigurationChanges { get; set; }
        public Android.Content.PM.ScreenOrientation ScreenOrientation { get; set; }
    }

    /// <summary>An alert dialog, shown through the phone's dialogs.</summary>
    public class AlertDialog : Java.Lang.Object
    {
        public class Builder : Java.Lang.Object
        {
            string title, message;
            readonly System.Collections.Generic.List<(string Text, int Which, EventHandler<DialogClickEventArgs> Handler)> buttons = new();

            public Builder(Context context) { }

            public Builder SetTitle(string title) { this.title = title; return this; }
            public Builder SetMessage(string message) { this.message = message; return this; }
            public Builder SetPositiveButton(string text, EventHandler<DialogClickEventArgs> handler) => SetButton(text, -1, handler);
            public Builder SetNegativeButton(string text, EventHandler<DialogClickEventArgs> handler) => SetButton(text, -2, handler);

            Builder SetButton(string text, int which, EventHandler<DialogClickEventArgs> handler)
            {
                buttons.RemoveAll(b => b.Which == which);
                buttons.Add((text, which, handler));
                return this;
            }

            /// <summary>Shows the dialog; the tapped button's handler then runs on the main thread.</summary>
            public AlertDialog Show()
            {
                var dialog = new AlertDialog();
                var main = Phone.PhoneDevice.MainThread;
                var shown = buttons.ToArray();
                Phone.PhoneDevice.ShowDialog(title, message, shown.Select(b => b.Text).ToArray()).ContinueWith(t =>
                {
                    var tapped = shown.FirstOrDefault(b => b.Text == t.Result);
                    if (tapped.Handler != null)
                        main.Post(() => tapped.Handler(dialog, new DialogClickEventArgs(tapped.Which)));
                }, System.Threading.CancellationToken.None, TaskContinuationOptions.OnlyOnRanToCompletion, TaskScheduler.Default);
                return dialog;
            }
        }
    }

    public enum Result
    {
        Ok = -1
    }

    /// <summary>An activity; the launcher drives its lifecycle through the Perform* methods, as Android's activity thread does.</summary>
    public class Activity : ContextWrapper
    {
        public Activity()
        {
            BaseContext = Application.Instance;
        }

        public Application Application => Application.Instance;

        protected virtual void OnCreate(Bundle savedInstanceState) { }
        protected virtual void OnResume() { }
        protected virtual void OnPause() { }
        protected virtual void OnActivityResult(int requestCode, Result resultCode, Intent data) { }
        public virtual void OnRequestPermissionsResult(int requestCode, string[] permissions, Android.Content.PM.Permission[] grantResults) { }
        public virtual void OnBackPressed() { Finish(); }

        /// <summary>Starts another app's activity; the phone shows it and the user's answer comes back through OnActivityResult.</summary>
        public void StartActivityForResult(Intent intent, int requestCode)
        {
            Phone.PhoneDevice.Show($"[gallery] {intent.Title ?? intent.Action} ({intent.Type})");
        }

        public virtual void Finish()
        {
            Phone.PhoneDevice.Close();
        }

        public void PerformCreate(Bundle bundle) => OnCreate(bundle);
        public void PerformResume() => OnResume();
        public void PerformPause() => OnPause();
        public void PerformActivityResult(int requestCode, Result resultCode, Intent data) => OnActivityResult(requestCode, resultCode, data);
    }
}

namespace Android.OS
{
    public partial class Bundle : Java.Lang.Object
    {
        readonly System.Collections.Generic.Dictionary<string, string> values = new System.Collections.Generic.Dictionary<string, string>();

        public void PutString(string key, string value) => values[key] = value;
        public string GetString(string key) => values.TryGetValue(key, out var value) ? value : null;
    }
}

// Stand-in for Xamarin.Essentials on the phone: Launcher and Browser, which show what opened through Phone.PhoneDevice.Show.
using System;
using System.Threading.Tasks;
using Phone;

namespace Xamarin.Essentials
{
    public static class Launcher
    {
        // As on Android, a scheme no app handles fails at once (there with ActivityNotFoundException).
        public static Task OpenAsync(Uri uri)
        {
            Open(uri ?? throw new ArgumentNullException(nameof(uri)));
            return Task.CompletedTask;
        }

        public static Task<bool> TryOpenAsync(string uri)
        {
            var parsed = Parse(uri);
            if (!Handled(parsed))
                return Task.FromResult(false);
            Open(parsed);
            return Task.FromResult(true);
        }

        internal static Uri Parse(string uri)
        {
            if (string.IsNullOrWhiteSpace(uri))
                throw new ArgumentNullException(nameof(uri));
            return new Uri(uri);
        }

        // Schemes an app on the phone handles: the browser, the dialer, mail, maps and messages.
        static bool Handled(Uri uri) => uri.Scheme switch
        {
            "http" or "https" or "tel" or "mailto" or "geo" or "sms" => true,
            _ => false
        };

        internal static void Open(Uri uri)
        {
            if (!Handled(uri))
                throw new InvalidOperationException($"No Activity found to handle Intent {{ act=android.intent.action.VIEW dat={uri.OriginalString} }}");
            PhoneDevice.Show(uri.Scheme == "http" || uri.Scheme == "https" ? "[browser] " + uri.OriginalString : "[app] " + uri.OriginalString);
        }
    }

    public static class Browser
    {
        public static Task OpenAsync(string uri)
        {
            Launcher.Open(Launcher.Parse(uri));
            return Task.CompletedTask;
        }
    }
}

// Stand-in for Xamarin.Essentials on the phone: Launcher and Browser, which open a view intent as the Android one does.
using System;
using System.Threading.Tasks;
using Android.App;
using Android.Content;

namespace Xamarin.Essentials
{
    public static class Launcher
    {
        // As on Android, a scheme no app handles fails at once with ActivityNotFoundException.
        public static Task OpenAsync(Uri uri)
        {
            Open(uri ?? throw new ArgumentNullException(nameof(uri)));
            return Task.CompletedTask;
        }

        public static Task<bool> TryOpenAsync(string uri)
        {
            try
            {
                Open(Parse(uri));
                return Task.FromResult(true);
            }
            catch (ActivityNotFoundException)
            {
                return Task.FromResult(false);
            }
        }

        internal static Uri Parse(string uri)
        {
            if (string.IsNullOrWhiteSpace(uri))
                throw new ArgumentNullException(nameof(uri));
            return new Uri(uri);
        }

        // A view intent started from the application's context, which the phone resolves to one of its apps.
        internal static void Open(Uri uri) =>
            Application.Instance.StartActivity(new Intent(Intent.ActionView, Android.Net.Uri.Parse(uri.OriginalString)).AddFlags(ActivityFlags.NewTask));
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

// Stand-in for Mono.Android (no Android here): Android.Provider.Settings.Secure; the phone sets no secure setting.
using Android.Content;

namespace Android.Provider
{
    public static class Settings
    {
        public static class Secure
        {
            /// <summary>The setting's value; null, as for any name not set: the phone sets no secure setting.</summary>
            public static string GetString(ContentResolver resolver, string name) => null;
        }
    }
}

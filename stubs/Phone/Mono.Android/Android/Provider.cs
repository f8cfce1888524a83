// Stand-in for Mono.Android (no Android here): Android.Provider.Settings.Secure, read from a table a test may fill.
using System.Collections.Generic;
using Android.Content;

namespace Android.Provider
{
    public static class Settings
    {
        public static class Secure
        {
            /// <summary>The phone's secure settings by name (empty: no setting is set).</summary>
            public static Dictionary<string, string> Values { get; } = new Dictionary<string, string>();

            /// <summary>The setting's value; null for a name that is not set.</summary>
            public static string GetString(ContentResolver resolver, string name) =>
                name != null && Values.TryGetValue(name, out var value) ? value : null;
        }
    }
}

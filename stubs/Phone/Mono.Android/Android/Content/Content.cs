// Stand-in for Mono.Android (no Android here): ContentResolver, dialog click arguments and Android.Content.Res (resources, configuration).
using System;
using System.IO;
using Android.Util;

namespace Android.Content
{
    public class ContentResolver : Java.Lang.Object
    {
        /// <summary>Opens the file the uri names (file:// or a plain path, as the gallery gives them).</summary>
        public Stream OpenInputStream(Android.Net.Uri uri)
        {
            var text = uri.ToString();
            if (text.StartsWith("file:", StringComparison.OrdinalIgnoreCase))
                return File.OpenRead(new System.Uri(text).LocalPath);
            if (text.Contains("://"))
                throw new FileNotFoundException("No content provider: " + text);
            return File.OpenRead(text);
        }
    }

    public class DialogClickEventArgs : EventArgs
    {
        public DialogClickEventArgs(int which) { Which = which; }
        /// <summary>The tapped button: -1 positive, -2 negative.</summary>
        public int Which { get; }
    }
}

namespace Android.Content.Res
{
    public class Resources : Java.Lang.Object
    {
        internal Resources(Configuration configuration, DisplayMetrics metrics)
        {
            Configuration = new Configuration(configuration);
            DisplayMetrics = new DisplayMetrics();
            DisplayMetrics.SetTo(metrics);
        }

        public Configuration Configuration { get; }
        public DisplayMetrics DisplayMetrics { get; }
    }

    public class Configuration : Java.Lang.Object
    {
        public Configuration() { }
        public Configuration(Configuration o) { FontScale = o.FontScale; }

        public float FontScale { get; set; } = 1f;
    }
}

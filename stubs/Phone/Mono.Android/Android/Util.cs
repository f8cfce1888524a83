// Stand-in for Mono.Android (no Android here): Android.Util display metrics; the phone's screen is 420 dpi.
namespace Android.Util
{
    public enum DisplayMetricsDensity
    {
        Low = 120, Medium = 160, Default = 160, Tv = 213, High = 240, D260 = 260, D280 = 280, D300 = 300,
        Xhigh = 320, D340 = 340, D360 = 360, D400 = 400, D420 = 420, D440 = 440, D450 = 450, Xxhigh = 480,
        D560 = 560, D600 = 600, Xxxhigh = 640
    }

    public class DisplayMetrics : Java.Lang.Object
    {
        /// <summary>The screen's own density in dpi, before any display-size setting of the user.</summary>
        public static int DensityDeviceStable => 420;

        public DisplayMetricsDensity DensityDpi { get; set; }
        public float Density { get; set; }
        public float ScaledDensity { get; set; }

        public void SetTo(DisplayMetrics o)
        {
            DensityDpi = o.DensityDpi;
            Density = o.Density;
            ScaledDensity = o.ScaledDensity;
        }

        /// <summary>The phone's metrics as it starts.</summary>
        internal static DisplayMetrics Device() => new DisplayMetrics
        {
            DensityDpi = (DisplayMetricsDensity)DensityDeviceStable,
            Density = DensityDeviceStable / 160f,
            ScaledDensity = DensityDeviceStable / 160f
        };
    }
}

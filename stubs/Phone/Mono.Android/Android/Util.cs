// Stand-in for Mono.Android (no Android here): Android.Util display metrics; the phone's screen is 420 dpi.
namespace Android.Util
{
    /// <summary>A density in dpi; the app only casts dpi numbers to it, so no named value is needed.</summary>
    public enum DisplayMetricsDensity
    {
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

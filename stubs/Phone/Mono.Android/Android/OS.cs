// Stand-in for Mono.Android (no Android here): Android.OS build information; the phone runs Android 13 (API 33).
namespace Android.OS
{
    public static class Build
    {
        public static class VERSION
        {
            public static BuildVersionCodes SdkInt => BuildVersionCodes.Tiramisu;
        }
    }

    public enum BuildVersionCodes
    {
        JellyBeanMr2 = 18, N = 24, NMr1 = 25, P = 28, Tiramisu = 33
    }
}

/*
 * Names of eleven easing curves: bounce, cubic, sine and spring variants, plus linear.
 */
namespace Brimelio.MobileApp.Beauty.Helpers
{
    public enum EasingType
    {
        BounceIn,
        BounceOut,
        CubicIn,
        CubicInOut,
        CubicOut,
        Linear,
        SinIn,
        SinInOut,
        SinOut,
        SpringIn,
        SpringOut
    }
}

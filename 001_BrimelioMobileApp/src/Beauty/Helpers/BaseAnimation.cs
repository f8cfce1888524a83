using System.Threading.Tasks;
using Xamarin.Forms;

namespace Brimelio.MobileApp.Beauty.Helpers
{
    /// <summary>
    /// Base of the XAML-declared animations: a length in milliseconds, an easing and a start call.
    /// </summary>
    public abstract class BaseAnimation
    {
        public uint Duration { get; set; } = 1000;

        public EasingType Easing { get; set; } = EasingType.Linear;

        public abstract Task Begin(VisualElement element);

        protected Easing GetEasing()
        {
            switch (Easing)
            {
                case EasingType.BounceIn:
                    return Xamarin.Forms.Easing.BounceIn;
                case EasingType.BounceOut:
                    return Xamarin.Forms.Easing.BounceOut;
                case EasingType.CubicIn:
                    return Xamarin.Forms.Easing.CubicIn;
                case EasingType.CubicInOut:
                    return Xamarin.Forms.Easing.CubicInOut;
                case EasingType.CubicOut:
                    return Xamarin.Forms.Easing.CubicOut;
                case EasingType.SinIn:
                    return Xamarin.Forms.Easing.SinIn;
                case EasingType.SinInOut:
                    return Xamarin.Forms.Easing.SinInOut;
                case EasingType.SinOut:
                    return Xamarin.Forms.Easing.SinOut;
                case EasingType.SpringIn:
                    return Xamarin.Forms.Easing.SpringIn;
                case EasingType.SpringOut:
                    return Xamarin.Forms.Easing.SpringOut;
                default:
                    return Xamarin.Forms.Easing.Linear;
            }
        }
    }
}

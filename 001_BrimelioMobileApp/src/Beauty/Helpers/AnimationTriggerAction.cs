using Xamarin.Forms;

namespace Brimelio.MobileApp.Beauty.Helpers
{
    /// <summary>
    /// Runs Animation on the trigger's element; without an animation it does nothing.
    /// </summary>
    public class AnimationTriggerAction : TriggerAction<VisualElement>
    {
        private BaseAnimation animation;

        public BaseAnimation Animation
        {
            get
            {
                return animation;
            }

            set
            {
                animation = value;
            }
        }

        protected override async void Invoke(VisualElement sender)
        {
            if (animation != null)
            {
                await animation.Begin(sender);
            }
        }
    }
}

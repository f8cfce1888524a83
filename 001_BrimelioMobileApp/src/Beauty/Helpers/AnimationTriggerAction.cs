using Xamarin.Forms;

namespace Brimelio.MobileApp.Beauty.Helpers
{
    /// <summary>
    /// Runs Animation on the trigger's element; without an animation it does nothing.
    /// </summary>
    public class AnimationTriggerAction : TriggerAction<VisualElement>
    {
        public BaseAnimation Animation { get; set; }

        protected override async void Invoke(VisualElement sender)
        {
            if (Animation != null)
            {
                await Animation.Begin(sender);
            }
        }
    }
}

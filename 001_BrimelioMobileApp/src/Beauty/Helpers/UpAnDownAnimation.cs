using System.Threading.Tasks;
using Xamarin.Forms;

namespace Brimelio.MobileApp.Beauty.Helpers
{
    /// <summary>
    /// Lifts the element a few units and brings it back, each half taking half of Duration.
    /// </summary>
    public class UpAnDownAnimation : BaseAnimation
    {
        private const double offset = 5;

        public override async Task Begin(VisualElement element)
        {
            if (element == null)
            {
                return;
            }

            uint halfDuration = Duration / 2;

            await element.TranslateTo(element.TranslationX, -offset, halfDuration);
            await element.TranslateTo(element.TranslationX, 0, halfDuration);
        }
    }
}

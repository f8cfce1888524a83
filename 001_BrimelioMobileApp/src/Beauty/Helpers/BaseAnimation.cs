using System.Threading.Tasks;
using Xamarin.Forms;

namespace Brimelio.MobileApp.Beauty.Helpers
{
    /// <summary>
    /// Base of the XAML-declared animations: a length in milliseconds and a start call.
    /// </summary>
    public abstract class BaseAnimation
    {
        public uint Duration { get; set; } = 1000;

        public abstract Task Begin(VisualElement element);
    }
}

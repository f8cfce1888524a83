/*
 * Declares one awaitable operation that yields a picked image as a byte array.
 */
using Xamarin.Essentials;
using Xamarin.Forms;
using System.Threading.Tasks;
using Xamarin.Forms.Internals;
using static Xamarin.Essentials.FilePicker;
using Xamarin.Forms.PlatformConfiguration;

namespace Brimelio.MobileApp.Beauty.Interfaces
{
    public interface IPicturePicker
    {
        Task<byte[]> GetImageBytesAsync();
    }
}

/*
 * Starts the system chooser for an image and hands back a task that MainActivity completes when
 * the chooser returns.
 */
using System.Threading.Tasks;
using Android.Content;
using Brimelio.MobileApp.Beauty.Droid.Services;
using Brimelio.MobileApp.Beauty.Interfaces;
using Xamarin.Forms;

[assembly: Dependency(typeof(PicturePicker))]
namespace Brimelio.MobileApp.Beauty.Droid.Services
{
    /// <summary>
    /// Opens the gallery; MainActivity.OnActivityResult completes the picture's bytes, or null.
    /// </summary>
    public class PicturePicker : IPicturePicker
    {
        public Task<byte[]> GetImageBytesAsync()
        {
            var intent = new Intent();
            intent.SetType("image/*");
            intent.SetAction(Intent.ActionGetContent);

            // A new source per call replaces any earlier one, so only the latest request is
            // completed.
            MainActivity.Instance.PickImageTaskCompletionSource = new TaskCompletionSource<byte[]>();
            // PickImageId is the request code MainActivity uses to tell this result apart.
            MainActivity.Instance.StartActivityForResult(Intent.CreateChooser(intent, "Alege o fotografie"), MainActivity.PickImageId);

            // The task is still pending here; awaiting it waits for the user's choice.
            return MainActivity.Instance.PickImageTaskCompletionSource.Task;
        }
    }
}

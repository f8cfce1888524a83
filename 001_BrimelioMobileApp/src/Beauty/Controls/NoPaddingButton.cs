using Xamarin.Forms;

namespace Brimelio.MobileApp.Beauty.Controls
{
    /// <summary>
    /// Button whose platform renderers drop the default inner padding.
    /// </summary>
    public class NoPaddingButton : Button
    {

    }
}

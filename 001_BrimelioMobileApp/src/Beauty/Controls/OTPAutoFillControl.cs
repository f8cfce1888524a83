/*
 * An Entry subclass that adds no behaviour of its own.
 */
using Xamarin.Forms;

namespace Brimelio.MobileApp.Beauty.Controls
{
    public class OTPAutoFillControl : Entry
    {       
        public OTPAutoFillControl()
        {
        }        
    }
}

/*
 * Non-generic view that fixes BaseView's type argument to GiftViewModel and adds no behaviour of
 * its own.
 */
using Brimelio.MobileApp.Beauty.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Brimelio.MobileApp.Beauty.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public class GiftBaseView : BaseView<GiftViewModel>
    {
        public GiftBaseView()
            : base()
        {

        }
    }
}

/*
 * Base page type that ties promotion views to USAPromotionViewModel through the generic BaseView.
 */
using Brimelio.MobileApp.Beauty.ViewModels;
using Xamarin.Forms;

namespace Brimelio.MobileApp.Beauty.Views
{
    public class USAPromotionBaseView : BaseView<USAPromotionViewModel>
    {
    }
}

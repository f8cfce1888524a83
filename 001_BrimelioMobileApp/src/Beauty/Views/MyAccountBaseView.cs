/*
 * Ties the account screen's base view to MyAccountViewModel through BaseView's type parameter.
 */
using Brimelio.MobileApp.Beauty.Helpers;
using Brimelio.MobileApp.Beauty.ViewModels;
using Rg.Plugins.Popup.Services;
using Xamarin.Forms;

namespace Brimelio.MobileApp.Beauty.Views
{
    public class MyAccountBaseView : BaseView<MyAccountViewModel>
    {
    }

}

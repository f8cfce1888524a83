/*
 * Declares a view typed by BaseView to KeyCodeRegistrationViewModel, adding no behavior of its
 * own.
 */
using Brimelio.MobileApp.Beauty.ViewModels;
using Xamarin.Forms.Xaml;

namespace Brimelio.MobileApp.Beauty.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public class PhoneNumberBaseView:BaseView<KeyCodeRegistrationViewModel>
    {

        public PhoneNumberBaseView()
        {
        }
    }
}

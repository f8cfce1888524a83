/*
 * Binds the shared base view to the account registration view model.
 */
namespace Brimelio.MobileApp.Beauty.Views
{
    public class AccountRegistrationBaseView : BaseView<ViewModels.AccountRegistrationViewModel>
    {
        public AccountRegistrationBaseView()
        {
        }
    }
}

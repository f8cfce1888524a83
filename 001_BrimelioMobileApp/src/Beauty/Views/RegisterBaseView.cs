/*
 * Binds the generic BaseView to RegisterViewModel, adding no behaviour of its own.
 */
using Brimelio.MobileApp.Beauty.ViewModels;

namespace Brimelio.MobileApp.Beauty.Views
{
    public class RegisterBaseView : BaseView<RegisterViewModel>
    {
        public RegisterBaseView()
            : base()
        { }
    }
}

/*
 * Closes BaseView over KeyCodeRegistrationViewModel as a parameterless class with no members of
 * its own.
 */
using Brimelio.MobileApp.Beauty.ViewModels;

namespace Brimelio.MobileApp.Beauty.Views
{
    public class KeyCodeRegistrationBaseView : BaseView<KeyCodeRegistrationViewModel>
    {
        public KeyCodeRegistrationBaseView()
        {
        }
    }
}

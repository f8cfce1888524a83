/*
 * Code-behind for a Xamarin.Forms content view whose layout is XAML compiled at build time.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Brimelio.MobileApp.Beauty.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class RegisterHelpView : ContentView
    {
        public RegisterHelpView()
        {
            // Builds the XAML-declared children; named elements are null before this call.
            InitializeComponent();
        }
    }
}

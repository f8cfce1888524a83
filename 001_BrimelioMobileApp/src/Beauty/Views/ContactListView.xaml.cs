/*
 * Code-behind that creates its own ContactListViewModel and uses it as the view's binding context.
 */
using Brimelio.MobileApp.Beauty.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Brimelio.MobileApp.Beauty.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ContactListView
    {
        public ContactListViewModel ViewModel { get; private set; }

        public ContactListView()
        {
            ViewModel = new ContactListViewModel();
            // Setting the context before InitializeComponent lets markup bindings resolve against
            // the view model immediately.
            BindingContext = ViewModel;
            InitializeComponent();

        }
    }
}

/*
 * Shows permission prompts driven by a PermissionsViewModel: each button tap asks the view model
 * for the next item, and the view model closes the view by invoking its exit action, which pops
 * the navigation stack.
 */
using System;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;

using Brimelio.MobileApp.Beauty.ViewModels;
using Brimelio.MobileApp.Beauty.Interfaces;

namespace Brimelio.MobileApp.Beauty.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class PermissionView : ContentView, IContentPage
    {
        public PermissionsViewModel ViewModel { get; private set; }

        public BaseViewModel BaseViewModel
        {
            get
            {
                return null;
            }
        }

        public PermissionView()
        {
            ViewModel = new PermissionsViewModel();

            InitializeComponent();

            this.BindingContext = ViewModel;

            // Lets the view model end the flow without referencing navigation itself.
            ViewModel.ExitAction = new Action(OnViewReturn);
        }

        async void btn_Clicked(object sender, EventArgs e)
        {
            await ViewModel.ShowNextItem();
        }

        public void OnViewReturn()
        {
            App.Navigation.PopAsync();
        }

        public void OnViewOk()
        {
        }
    }
}

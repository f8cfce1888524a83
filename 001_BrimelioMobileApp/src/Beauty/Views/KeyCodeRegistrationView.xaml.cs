/*
 * Shows a key code entry: finishing the entry or calling OnViewOk runs the view model's validation
 * command, and OnViewReturn pops the app's navigation to its root. The constructor that takes a
 * parent page wires the entry's Completed event and a one-time Appearing handler; Dispose disposes
 * the view model and detaches Completed.
 */
using Brimelio.MobileApp.Beauty.Interfaces;
using Brimelio.MobileApp.Beauty.ViewModels;

using System;

using Xamarin.Forms.Xaml;

namespace Brimelio.MobileApp.Beauty.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]

    public partial class KeyCodeRegistrationView : KeyCodeRegistrationBaseView, IContentPage
    {
        /// <summary>
        /// Leaves ParentUI unset and wires no handlers, so completing the entry triggers nothing.
        /// </summary>
        public KeyCodeRegistrationView()
        {
            InitializeComponent();
        }

        public KeyCodeRegistrationView(BasePage parentUI)
        {
            InitializeComponent();
            ParentUI = parentUI;

            txtCode.Completed += TxtCode_Completed;
            ParentUI.Appearing += ParentUI_Appearing;

            txtCode.IsTextPredictionEnabled = false;
        }

        void ParentUI_Appearing(object sender, EventArgs e)
        {
            // Unsubscribes itself, so this handler runs only on the parent's first appearance.
            ParentUI.Appearing -= ParentUI_Appearing;
        }

        void TxtCode_Completed(object sender, EventArgs e)
        {
            OnViewOk();
        }

        #region Implement IContentPage members
        public BaseViewModel BaseViewModel => ViewModel;

        public override void Dispose()
        {
            if (ViewModel != null)
            {
                ViewModel.Dispose();
            }

            txtCode.Completed -= TxtCode_Completed;
            base.Dispose();
        }

        public void OnViewReturn()
        {
            // The returned task is not awaited, so this method returns before navigation finishes.
            App.Navigation.PopToRootAsync();
        }

        public void OnViewOk()
        {
            ViewModel.ValidateKeyCodeCommand.Execute(false);
        }
        #endregion
    }
}

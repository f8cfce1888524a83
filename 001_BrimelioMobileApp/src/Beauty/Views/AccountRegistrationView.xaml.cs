/*
 * Code-behind for an account registration page hosted inside a parent page, whose action bar
 * buttons call OnViewOk and OnViewReturn. The constructor that takes a parent stores it, pre-fills
 * the phone number and subscribes to the parent's Appearing and the view model's PropertyChanged
 * events. Each change of the submit-enabled flag is mirrored onto the parent's OK button. Dispose
 * removes the property-changed handler.
 */
using System;
using System.Net.Http;
using Brimelio.MobileApp.Beauty.Interfaces;
using Brimelio.MobileApp.Beauty.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Brimelio.MobileApp.Beauty.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class AccountRegistrationView : AccountRegistrationBaseView, IContentPage
    {
        /// <summary>
        /// Sets no parent and subscribes to no events, so the OK button is never synced with the
        /// view model here.
        /// </summary>
        public AccountRegistrationView()
        {
            InitializeComponent();
        }

        public AccountRegistrationView(BasePage parentUI, string mobilePhone) : base()
        {
            InitializeComponent();

            ParentUI = parentUI;
            ParentUI.Appearing += ParentUI_Appearing;

            //Completam numarul de telefon introdus in pagina LogInView pentru a compara daca utilizatorul si-a modificat numarul in pagina curenta
            //Daca si-a modificat numarul, semnificaa ca trebuie sa fie retrimis SMS pentru a valida acest numar.
            ViewModel.NewAccount.MobilePhone = mobilePhone;
            ViewModel.PropertyChanged += ViewModel_PropertyChanged;
        }

        void ViewModel_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            if (e.PropertyName == nameof(ViewModel.SubmitIsEnabled))
            {
                ChangeSubmitButtonImage();
            }
        }

        private void ChangeSubmitButtonImage()
        {
            // Does nothing when the parent or its action bar is null.
            ParentUI?.ActionBarOKBack?.ChangeStateOkButton(ViewModel.SubmitIsEnabled);
        }
        
        private void ParentUI_Appearing(object sender, EventArgs e)
        {
            // The handler unsubscribes itself, so the initial focus and button sync run only on
            // the first appearance.
            ParentUI.Appearing -= ParentUI_Appearing;
            Device.BeginInvokeOnMainThread(() =>
            {
                txtLastName.Focus();
                ChangeSubmitButtonImage();
            });
        }

        public BaseViewModel BaseViewModel
        {
            get { return ViewModel; }
        }

        public override void Dispose()
        {
            if (ViewModel != null)
            {
                ViewModel.PropertyChanged -= ViewModel_PropertyChanged;
            }
            base.Dispose();
        }

        public void OnViewReturn()
        {
            App.Navigation.PopAsync();
        }

        public void OnViewOk()
        {
            ViewModel.RegistrationCommand.Execute(null);
        }

        void TxtFirstName_Completed(object sender, EventArgs e)
        {
            txtMobilePhone.Focus();
        }

        /// <summary>
        /// Completing a field moves focus along the chain: last name, first name, mobile phone,
        /// email.
        /// </summary>
        void TxtLastName_Completed(object sender, EventArgs e)
        {
            txtFirstName.Focus();
        }

        void TxtMobilePhone_Completed(object sender, EventArgs e)
        {
            txtEmail.Focus();
        }
    }
}

/*
 * Phone-number entry view that tints its submit button by the view model's SendSmsIsEnabled flag
 * and starts the SMS code command. The parent-page constructor subscribes to the view model's
 * property changes and sets the initial tint, and both the OK action and the code field's
 * Completed handler run that command with false.
 */
using System;
using Brimelio.MobileApp.Beauty.ViewModels;
using Brimelio.MobileApp.Beauty.Interfaces;

using Xamarin.Forms;
using System.ComponentModel;
using Brimelio.MobileApp.Beauty.Controls;
using Brimelio.MobileApp.Beauty.Helpers;

namespace Brimelio.MobileApp.Beauty.Views
{
    public partial class PhoneNumberView : PhoneNumberBaseView, IContentPage
    {
        public BaseViewModel BaseViewModel
        {
            get
            {
                return ViewModel;
            }
        }
        /// <summary>
        /// Only the parent-page constructor subscribes to events and sets the initial tint.
        /// </summary>
        public PhoneNumberView()
        {
            InitializeComponent();
        }
        public PhoneNumberView(BasePage parentUI)
        {
            InitializeComponent();
            this.ParentUI = parentUI;

            ParentUI.Appearing += ParentUI_Appearing;
            ViewModel.PropertyChanged += ViewModel_PropertyChanged;

            ChangeSubmitButtonImage();
        }

        void ViewModel_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "SendSmsIsEnabled")
            {
                ChangeSubmitButtonImage();
            }
        }
        /// <summary>
        /// Skips when the button or view model is still null; enabled uses the "mainColor"
        /// resource, otherwise light gray.
        /// </summary>
        private void ChangeSubmitButtonImage()
        {
            if ((btnOKNumber != null) && (ViewModel != null))
            {
                btnOKNumber.BackgroundColor = ViewModel.SendSmsIsEnabled ? (Color)Application.Current.Resources["mainColor"] : Color.LightGray;
            }
        }

        void ParentUI_Appearing(object sender, EventArgs e)
        {
            // Unsubscribes itself, so only the first Appearing event reaches this handler.
            ParentUI.Appearing -= ParentUI_Appearing;
        }

        void txtCode_Completed(object sender, EventArgs e)
        {
            OnViewOk();
        }
        public override void Dispose()
        {
            if (ViewModel != null)
            {
                ViewModel.Dispose();
            }
            base.Dispose();
        }
        public void OnViewReturn()
        {
            // Not awaited, so the call returns before navigation finishes.
            App.Navigation.PopToRootAsync();
        }
        public void OnViewOk()
        {
            ViewModel.SendCodeAsSmsCommand.Execute(false);
        }
    }
}

/*
 * Code-behind for the account view: it resizes the warranty list to fit all its rows whenever the
 * view model reports a new warranty service list, sends the return action to the main page, and
 * lets the birth date icon focus the date picker.
 */
using System;
using System.Linq;
using DLToolkit.Forms.Controls;
using Brimelio.MobileApp.Beauty.Controls;
using Brimelio.MobileApp.Beauty.Helpers;
using Brimelio.MobileApp.Beauty.Interfaces;
using Brimelio.MobileApp.Beauty.ViewModels;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Brimelio.MobileApp.Beauty.Views
{
    public partial class MyAccountView : MyAccountBaseView, IContentPage
    {
        public MyAccountView(BasePage parentUI)
        {
            InitializeComponent();

            ParentUI = parentUI;
            ViewModel.PropertyChanged += ViewModel_PropertyChanged;
        }

        void ViewModel_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "WarrantyServiceList")
            {
                // The property change may be raised off the UI thread, so the height change is
                // queued onto the main thread.
                Device.BeginInvokeOnMainThread(() =>
                {
                    if (ViewModel != null && ViewModel.WarrantyServiceList != null)
                    {
                        // For example, 3 services at a row height of 60 give a height of 180, so
                        // every row shows without the list scrolling.
                        this.lvwWarranty.HeightRequest = ViewModel.WarrantyServiceList.Count() * this.lvwWarranty.RowHeight;
                    }
                });
            }
        }

        public BaseViewModel BaseViewModel
        {
            get => ViewModel;
        }

        public void OnViewReturn()
        {
            Static.NavigationService.NavigateToMain(BasePage.ContentType.MyAccountView);
        }

        /// <summary>
        /// Confirming does nothing on this view.
        /// </summary>
        public void OnViewOk()
        {
        }

        private void imgBirthDate_Tapped(object sender, System.EventArgs e)
        {
            // Focusing the date picker lets a tap on the icon act like a tap on the picker itself.
            this.dtpBirthDate.Focus();
        }
    }
}

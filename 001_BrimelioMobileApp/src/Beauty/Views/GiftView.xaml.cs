/*
 * Gift screen whose start button runs the view model's agenda command, and whose IContentPage
 * members expose the view model and return to the main view.
 */
using Brimelio.MobileApp.Beauty.Converters;
using Brimelio.MobileApp.Beauty.Interfaces;
using Brimelio.MobileApp.Beauty.ViewModels;
using System;
using Xamarin.Forms;

namespace Brimelio.MobileApp.Beauty.Views
{
    public partial class GiftView : GiftBaseView, IContentPage
    {
        public GiftView()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Stores the given page as ParentUI, which the parameterless constructor leaves unset.
        /// </summary>
        public GiftView(BasePage parentUI)
        {
            InitializeComponent();
            this.ParentUI = parentUI;
        }

        private void btnStart_Clicked(object sender, EventArgs e)
        {
            // Clicks do nothing when no view model is bound.
            if (ViewModel != null)
                ViewModel.ViewAgenda.Execute(null);
        }


        #region IContentPage
        public BaseViewModel BaseViewModel
        {
            get { return this.ViewModel; }
        }

        public void OnViewReturn()
        {
            Static.NavigationService.NavigateToMain(BasePage.ContentType.GiftView);
        }

        public void OnViewOk()
        {

        }
        #endregion
    }
}

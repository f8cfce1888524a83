/*
 * Code-behind for a registration page: it builds its compiled XAML, can record a parent page, and
 * implements the page contract, where returning navigates to the main page with this view's
 * content type and the view model is exposed through the interface.
 */
using Brimelio.MobileApp.Beauty.Interfaces;
using Brimelio.MobileApp.Beauty.ViewModels;
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Brimelio.MobileApp.Beauty.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class RegisterView : RegisterBaseView, IContentPage
    {
        public RegisterView()
        {
            InitializeComponent();
        }

        public RegisterView(BasePage parentUI)
        {
            InitializeComponent();

            // Only this constructor sets ParentUI; the parameterless one leaves it at its default.
            ParentUI = parentUI;
        }

        #region IDisposable Support
        public override void Dispose()
        {
            base.Dispose();
        }

        #endregion

        #region IContentPage

        public void OnViewReturn()
        {
            Static.NavigationService.NavigateToMain(BasePage.ContentType.RegisterView);
        }


        public void OnViewOk()
        {
        }


        /// <summary>
        /// Returns the typed view model as its base type to satisfy the interface.
        /// </summary>
        public BaseViewModel BaseViewModel => ViewModel;

        #endregion
    }

}

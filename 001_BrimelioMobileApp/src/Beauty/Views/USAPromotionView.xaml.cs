/*
 * Code-behind for a compiled XAML page that implements IContentPage, exposing its view model and
 * navigating back to the main page on return.
 */
using Brimelio.MobileApp.Beauty.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Brimelio.MobileApp.Beauty.Services;
using Brimelio.MobileApp.Beauty.Interfaces;

namespace Brimelio.MobileApp.Beauty.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class USAPromotionView : USAPromotionBaseView, IContentPage
    {
        /// <summary>
        /// Exposes the inherited ViewModel as a BaseViewModel for IContentPage callers.
        /// </summary>
        public BaseViewModel BaseViewModel => ViewModel;

        public USAPromotionView()
        {
            InitializeComponent();
        }
        public USAPromotionView(BasePage parentUI)
        {
            InitializeComponent();
        }

        public void OnViewReturn()
        {
            // Navigates via the shared static service, tagged with this view's content type.
            Static.NavigationService.NavigateToMain(BasePage.ContentType.USAPromotionView);
        }

        public void OnViewOk()
        {
        }
    }
}

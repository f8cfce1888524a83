/*
 * Shows a survey page whose view model, inherited from SurveyBaseView, receives the given
 * SurveyDto; BaseViewModel returns that same view model.
 */
using Brimelio.MobileApp.Beauty.Interfaces;
using Brimelio.MobileApp.Beauty.ViewModels;
using Brimelio.MobileApp.Shared.Models;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Brimelio.MobileApp.Beauty.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SurveyView : SurveyBaseView, IContentPage
    {
        public SurveyView()
        {
            InitializeComponent();
        }

        public BaseViewModel BaseViewModel
        {
            get
            {
                return ViewModel;
            }
        }

        public SurveyView(BasePage parentUI, SurveyDto survey)
        {
            ViewModel.Survey = survey;

            InitializeComponent();
            // Only this constructor assigns BindingContext, after the survey is stored and the
            // XAML is built.
            BindingContext = ViewModel;
        }

        public void OnViewOk()
        {
        }

        public void OnViewReturn()
        {
        }
    }
}

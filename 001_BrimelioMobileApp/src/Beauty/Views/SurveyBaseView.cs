/*
 * Fixes the generic base view to SurveyViewModel, so derived survey views share that view-model
 * type.
 */
using Brimelio.MobileApp.Beauty.ViewModels;

namespace Brimelio.MobileApp.Beauty.Views
{
    public class SurveyBaseView : BaseView<SurveyViewModel>
    {
        public SurveyBaseView()
        {
        }
    }
}

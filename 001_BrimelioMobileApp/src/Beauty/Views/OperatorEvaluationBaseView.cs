/*
 * Specializes the generic BaseView for OperatorEvaluationViewModel; its empty constructor adds no
 * setup.
 */
using Brimelio.MobileApp.Beauty.ViewModels;

namespace Brimelio.MobileApp.Beauty.Views
{
    public class OperatorEvaluationBaseView : BaseView<OperatorEvaluationViewModel>
    {
        public OperatorEvaluationBaseView()
        {
        }
    }
}

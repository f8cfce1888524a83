/*
 * Bindable reason option where only IsSelected raises PropertyChanged. The using static directive
 * lets UserEvaluationRoleType be named without the Static prefix.
 */
using static Brimelio.MobileApp.Shared.Helpers.Static;

namespace Brimelio.MobileApp.Shared.Models
{
    public class UserEvaluationReasonTypeDto : BaseModel
    {
        public int ID { get; set; }
        public string Name { get; set; }
        public UserEvaluationRoleType UserEvaluationRoleTypeId { get; set; }

        private bool isSelected;
        public bool IsSelected
        {
            get
            {
                return isSelected;
            }
            set
            {
                // Returns early on an equal value, so selecting an already selected item fires
                // nothing.
                if (isSelected == value)
                {
                    return;
                }
                isSelected = value;
                NotifyPropertyChanged("IsSelected");
            }
        }
    }
}

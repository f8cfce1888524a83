using System;
using System.Linq;
using Brimelio.MobileApp.Shared.Models;
using Xamarin.Forms;
using static Brimelio.MobileApp.Shared.Helpers.Static;

namespace Brimelio.MobileApp.Beauty.ViewModels.Items
{
    /// <summary>
    /// One rating card: a staff member or a salon of a visit, with the skills of its role to rate.
    /// </summary>
    public class OperatorEvaluation : BaseViewModel
    {
        private bool isLast;


        public int ID { get; set; }
        public ImageSource OperatorPicture { get; set; }
        public string OperatorName { get; set; }
        public string OperatorWorkFunction { get; set; }
        public DateTime TransactionDate { get; set; }
        public Guid LocationBaseKey { get; set; }
        public Guid OperatorKey { get; set; }
        public UserEvaluationRoleType RoleType { get; set; }
        public SkillEvaluation[] SkillList { get; private set; }

        /// <summary>
        /// Set by OperatorEvaluationList once the last card has been rated, which turns the page
        /// into the closing comment step.
        /// </summary>
        public bool IsLast
        {
            get
            {
                return isLast;
            }

            set
            {
                if (isLast == value)
                {
                    return;
                }

                isLast = value;

                NotifyPropertyChanged("IsLast");
                NotifyPropertyChanged("NotIsLast");
            }
        }

        public bool NotIsLast => !IsLast;

        public OperatorEvaluation()
        {
            SkillList = new SkillEvaluation[0];
        }

        /// <summary>
        /// Adds a skill, not yet rated, for each reason type of this card's RoleType; set RoleType
        /// first. Reason types of the other role are skipped.
        /// </summary>
        public void AddSkills(UserEvaluationReasonTypeDto[] reasonTypes)
        {
            if (reasonTypes == null)
            {
                return;
            }

            var skills = reasonTypes
                .Where(x => x.UserEvaluationRoleTypeId == RoleType)
                .Select(x => new SkillEvaluation
                {
                    UserEvaluationTypeID = x.ID,
                    Title = x.Name,
                    RoleType = x.UserEvaluationRoleTypeId
                });

            SkillList = skills.ToArray();
        }
    }
}

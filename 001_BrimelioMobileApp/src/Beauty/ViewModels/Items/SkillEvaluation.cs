using Xamarin.Forms;
using static Brimelio.MobileApp.Shared.Helpers.Static;

namespace Brimelio.MobileApp.Beauty.ViewModels.Items
{
    /// <summary>
    /// The star rating of one skill. Setting CurrentEvaluation fills that many stars of StarList.
    /// </summary>
    public class SkillEvaluation : BaseViewModel
    {
        private const string starFullImage = "star_full.png";
        private const string starEmptyImage = "star_empty.png";

        private short currentEvaluation;


        public int UserEvaluationTypeID { get; set; }
        public string Title { get; set; }
        public UserEvaluationRoleType RoleType { get; set; }
        public SkillStar[] StarList { get; private set; }

        /// <summary>
        /// Zero means not rated yet, 1 to 5 the stars given.
        /// </summary>
        public short CurrentEvaluation
        {
            get
            {
                return currentEvaluation;
            }

            set
            {
                if (currentEvaluation == value)
                {
                    return;
                }

                currentEvaluation = value;
                UpdateStars();

                NotifyPropertyChanged("CurrentEvaluation");
            }
        }

        public SkillEvaluation()
        {
            StarList = new SkillStar[5];
            for (int i = 0; i < StarList.Length; i++)
            {
                StarList[i] = new SkillStar();
            }

            UpdateStars();
        }

        /// <summary>
        /// With 3 stars, the first three entries show the full star and the last two the empty one.
        /// </summary>
        private void UpdateStars()
        {
            for (int i = 0; i < StarList.Length; i++)
            {
                StarList[i].ImageSource = ImageSource.FromFile(i < currentEvaluation ? starFullImage : starEmptyImage);
            }
        }
    }
}

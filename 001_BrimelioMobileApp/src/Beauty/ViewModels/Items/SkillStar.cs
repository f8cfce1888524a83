using Xamarin.Forms;

namespace Brimelio.MobileApp.Beauty.ViewModels.Items
{
    /// <summary>
    /// One of a skill's five stars; the row's star image binds to ImageSource.
    /// </summary>
    public class SkillStar : BaseViewModel
    {
        private ImageSource imageSource;

        public ImageSource ImageSource
        {
            get
            {
                return imageSource;
            }

            set
            {
                if (imageSource == value)
                {
                    return;
                }

                imageSource = value;

                NotifyPropertyChanged("ImageSource");
            }
        }
    }
}

/*
 * Holds one loyalty tier's name, bonus percent and three images, one for each display state. It
 * also exposes CurrentImageSource, the image that views should show. Every setter ignores a value
 * equal to the current one and otherwise raises a property-changed notification. Setting State
 * also runs OnStateChanged, which copies the image matching the new state into CurrentImageSource.
 */
using Xamarin.Forms;

namespace Brimelio.MobileApp.Beauty.Models
{
    public class CustomerCategoryBonusModel : Shared.Models.BaseModel
    {
        short id;
        string customerInteligenceCategoryName;
        decimal bonusPercent;

        /// <summary>
        /// These three images stay fixed for each state, and CurrentImageSource points at one of
        /// them.
        /// </summary>
        ImageSource inactiveImageSource;
        ImageSource activeImageSource;
        ImageSource selectedImageSource;
        /// <summary>
        /// CurrentImageSource stays in step with this value only when the change goes through the
        /// State property.
        /// </summary>
        CustomerCategoryBonusState state;
        ImageSource currentImageSource;

        public short Id
        {
            get { return id; }
            set
            {
                if (id == value)
                    return;

                id = value;
                NotifyPropertyChanged(nameof(Id));
            }
        }

        public string CustomerInteligenceCategoryName
        {
            get { return customerInteligenceCategoryName; }
            set
            {
                if (customerInteligenceCategoryName == value)
                    return;

                customerInteligenceCategoryName = value;
                NotifyPropertyChanged(nameof(CustomerInteligenceCategoryName));
            }
        }

        public decimal BonusPercent
        {
            get { return bonusPercent; }
            set
            {
                if (bonusPercent == value)
                    return;

                bonusPercent = value;
                NotifyPropertyChanged(nameof(BonusPercent));
            }
        }

        public ImageSource InactiveImageSource
        {
            get { return inactiveImageSource; }
            set
            {
                if (inactiveImageSource == value)
                    return;

                inactiveImageSource = value;
                NotifyPropertyChanged(nameof(InactiveImageSource));
            }
        }

        public ImageSource ActiveImageSource
        {
            get { return activeImageSource; }
            set
            {
                if (activeImageSource == value)
                    return;

                activeImageSource = value;
                NotifyPropertyChanged(nameof(ActiveImageSource));
            }
        }

        public ImageSource SelectedImageSource
        {
            get { return selectedImageSource; }
            set
            {
                if (selectedImageSource == value)
                    return;

                selectedImageSource = value;
                NotifyPropertyChanged(nameof(SelectedImageSource));
            }
        }

        /// <summary>
        /// Raises the State notification first, then OnStateChanged assigns CurrentImageSource,
        /// which raises its own notification. Listeners therefore see the two events in that order.
        /// </summary>
        public CustomerCategoryBonusState State
        {
            get { return state; }
            set
            {
                if (state == value)
                    return;

                state = value;

                NotifyPropertyChanged(nameof(State));

                OnStateChanged();
            }
        }

        /// <summary>
        /// Can be set directly, but the next State change overwrites it.
        /// </summary>
        public ImageSource CurrentImageSource
        {
            get { return currentImageSource; }
            set
            {
                if (currentImageSource == value)
                    return;

                currentImageSource = value;
                NotifyPropertyChanged(nameof(CurrentImageSource));
            }
        }

        /// <summary>
        /// Reads the image fields at the moment the state changes. Replacing an image property
        /// later does not update CurrentImageSource until State changes again.
        /// </summary>
        void OnStateChanged()
        {
            switch (state)
            {
                case CustomerCategoryBonusState.Active:
                    CurrentImageSource = activeImageSource;
                    break;

                case CustomerCategoryBonusState.Selected:
                    CurrentImageSource = selectedImageSource;
                    break;
                // Inactive, or any other value, falls back to the inactive image.
                default:
                    CurrentImageSource = inactiveImageSource;
                    break;
            }
        }

    }
}

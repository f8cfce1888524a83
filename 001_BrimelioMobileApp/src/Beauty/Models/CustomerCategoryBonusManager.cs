/*
 * Models the five loyalty tiers, ordered by rising bonus percent, and marks which one the customer
 * is in now. The constructor fills the list through Init, with each tier set to Inactive. LoadData
 * then takes a category name, sets the matching tier to Active and every tier before it to
 * Selected, and stores the match in SelectedBonus. Each state change on a tier swaps that tier's
 * CurrentImageSource inside CustomerCategoryBonusModel. SelectedBonus raises a property-changed
 * notification, so bound views follow both the tiers and the current selection.
 */
using System.Collections.Generic;
using Xamarin.Forms;

namespace Brimelio.MobileApp.Beauty.Models
{
    public class CustomerCategoryBonusManager : Shared.Models.BaseModel
    {
        /// <summary>
        /// Entries stay in tier order, with each index equal to the entry's Id, and LoadData
        /// depends on that order. The setter is private, but callers can still add or remove items
        /// through the list itself.
        /// </summary>
        public List<CustomerCategoryBonusModel> List { get; private set; }

        /// <summary>
        /// Stays null until LoadData finds a matching tier.
        /// </summary>
        CustomerCategoryBonusModel selectedBonus;

        public CustomerCategoryBonusModel SelectedBonus
        {
            get { return selectedBonus; }
            set
            {
                // Assigning the same instance again raises no notification.
                if (selectedBonus == value)
                    return;

                selectedBonus = value;
                NotifyPropertyChanged(nameof(SelectedBonus));
            }
        }

        /// <summary>
        /// The list has to exist before Init adds the tiers to it.
        /// </summary>
        public CustomerCategoryBonusManager()
        {

            List = new List<CustomerCategoryBonusModel>();
            Init();
        }

        public void LoadData(string currentCustomerInteligenceCategoryName)
        {
            // A null or empty name returns at once and leaves every tier's state and SelectedBonus
            // as they were.
            if (string.IsNullOrEmpty(currentCustomerInteligenceCategoryName))
                return;
            // So does a name that matches none of the tiers.
            if (!List.Exists(x => x.CustomerInteligenceCategoryName == currentCustomerInteligenceCategoryName))
                return;

            // Walks the five entries that Init creates, in order. Every tier passed before the
            // match becomes Selected, the match becomes Active, and tiers after it keep whatever
            // state they already had. For "Gold", Butterfly and Silver turn Selected, Gold turns
            // Active and becomes SelectedBonus, and Diamond and VIP are not touched. Names are
            // compared with exact, case-sensitive equality.
            for (int i = 0; i <= 4; i++)
            {
                if (currentCustomerInteligenceCategoryName == List[i].CustomerInteligenceCategoryName)
                {
                    List[i].State = CustomerCategoryBonusState.Active;
                    SelectedBonus = List[i];
                    break;
                }
                List[i].State = CustomerCategoryBonusState.Selected;
            }
        }

        /// <summary>
        /// Adds the tiers from lowest to highest bonus, 3% up to 7%, with each Id equal to its list
        /// position. CurrentImageSource is given the inactive image directly, because the State
        /// setter swaps images only when the state actually changes.
        /// </summary>
        void Init()
        {
            List.Add(new CustomerCategoryBonusModel
            {
                Id = 0,
                CustomerInteligenceCategoryName = "Butterfly",
                BonusPercent = 3m,
                InactiveImageSource = ImageSource.FromFile("butterfly_inactive.png"),
                SelectedImageSource = ImageSource.FromFile("butterfly_selected.png"),
                ActiveImageSource = ImageSource.FromFile("butterfly_active.png"),
                CurrentImageSource = ImageSource.FromFile("butterfly_inactive.png"),
                State = CustomerCategoryBonusState.Inactive
            });

            List.Add(new CustomerCategoryBonusModel
            {
                Id = 1,
                CustomerInteligenceCategoryName = "Silver",
                BonusPercent = 4m,
                InactiveImageSource = ImageSource.FromFile("silver_inactive.png"),
                SelectedImageSource = ImageSource.FromFile("silver_selected.png"),
                ActiveImageSource = ImageSource.FromFile("silver_active.png"),
                CurrentImageSource = ImageSource.FromFile("silver_inactive.png"),
                State = CustomerCategoryBonusState.Inactive
            });

            List.Add(new CustomerCategoryBonusModel
            {
                Id = 2,
                CustomerInteligenceCategoryName = "Gold",
                BonusPercent = 5m,
                InactiveImageSource = ImageSource.FromFile("gold_inactive.png"),
                SelectedImageSource = ImageSource.FromFile("gold_selected.png"),
                ActiveImageSource = ImageSource.FromFile("gold_active.png"),
                CurrentImageSource = ImageSource.FromFile("gold_inactive.png"),
                State = CustomerCategoryBonusState.Inactive
            });

            List.Add(new CustomerCategoryBonusModel
            {
                Id = 3,
                CustomerInteligenceCategoryName = "Diamond",
                BonusPercent = 6m,
                InactiveImageSource = ImageSource.FromFile("diamond_inactive.png"),
                SelectedImageSource = ImageSource.FromFile("diamond_selected.png"),
                ActiveImageSource = ImageSource.FromFile("diamond_active.png"),
                CurrentImageSource = ImageSource.FromFile("diamond_inactive.png"),
                State = CustomerCategoryBonusState.Inactive
            });

            List.Add(new CustomerCategoryBonusModel
            {
                Id = 4,
                CustomerInteligenceCategoryName = "VIP",
                BonusPercent = 7m,
                InactiveImageSource = ImageSource.FromFile("vip_inactive.png"),
                SelectedImageSource = ImageSource.FromFile("vip_selected.png"),
                ActiveImageSource = ImageSource.FromFile("vip_active.png"),
                CurrentImageSource = ImageSource.FromFile("vip_inactive.png"),
                State = CustomerCategoryBonusState.Inactive
            });
        }
    }
}

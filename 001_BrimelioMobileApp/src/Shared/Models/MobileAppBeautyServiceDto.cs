/*
 * Bindable record of one service: id, name, price with VAT, category id and last modification
 * time. Setters raise PropertyChanged only on a change, after storing the new value.
 */
using System;

using Brimelio.MobileApp.Shared.Models;

namespace Brimelio.MobileApp.Shared.Models
{
    public class MobileAppBeautyServiceDto : BaseModel
    {
        private int id;
        public int Id
        {
            get
            {
                return id;
            }
            set
            {
                if (id == value)
                {
                    return;
                }
                id = value;
                NotifyPropertyChanged("Id");
            }
        }

        private string name;
        public string Name
        {
            get
            {
                return name;
            }
            set
            {
                if (name == value)
                {
                    return;
                }
                name = value;
                NotifyPropertyChanged("Name");
            }
        }

        private decimal salePriceWithVAT;
        public decimal SalePriceWithVAT
        {
            get
            {
                return salePriceWithVAT;
            }
            set
            {
                // Decimal == ignores scale. With 25.0m stored, assigning 25.00m returns early, so
                // the field keeps 25.0m and its text stays "25.0". No sign or range check is made.
                if (salePriceWithVAT == value)
                {
                    return;
                }
                salePriceWithVAT = value;
                NotifyPropertyChanged("SalePriceWithVAT");
            }
        }

        private int mobileAppBeautyServiceCategoryID;
        public int MobileAppBeautyServiceCategoryID
        {
            get
            {
                return mobileAppBeautyServiceCategoryID;
            }
            set
            {
                // Holds only the category's integer id; it is not checked against any category
                // list.
                if (mobileAppBeautyServiceCategoryID == value)
                {
                    return;
                }
                mobileAppBeautyServiceCategoryID = value;
                NotifyPropertyChanged("MobileAppBeautyServiceCategoryID");
            }
        }

        private DateTime lastModifiedOn;
        public DateTime LastModifiedOn
        {
            get
            {
                return lastModifiedOn;
            }
            set
            {
                // DateTime equality compares ticks only, so a value that differs only in Kind is
                // treated as unchanged and not stored.
                if (lastModifiedOn == value)
                {
                    return;
                }
                lastModifiedOn = value;
                NotifyPropertyChanged("LastModifiedOn");
            }
        }
    }
}

/*
 * Bindable record of one location: an integer id plus name, phone, email, working hours and
 * address as free text. Every setter follows one pattern: it returns when the new value equals the
 * stored one. Otherwise it stores the value and raises PropertyChanged with the property's name.
 */
using Brimelio.MobileApp.Shared.Models;

namespace Brimelio.MobileApp.Shared.Models
{
    public class MobileAppBeautyContactLocationDto : BaseModel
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
                // Int ids compare by value. The id is 0 until it is set.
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
                // Ordinal string comparison, so "Main" and "main" differ and raise the event. Null
                // and empty differ too.
                if (name == value)
                {
                    return;
                }
                name = value;
                NotifyPropertyChanged("Name");
            }
        }

        private string telephone;
        public string Telephone
        {
            get
            {
                return telephone;
            }
            set
            {
                if (telephone == value)
                {
                    return;
                }
                telephone = value;
                NotifyPropertyChanged("Telephone");
            }
        }

        private string email;
        public string Email
        {
            get
            {
                return email;
            }
            set
            {
                if (email == value)
                {
                    return;
                }
                email = value;
                NotifyPropertyChanged("Email");
            }
        }

        private string workingHours;
        public string WorkingHours
        {
            get
            {
                return workingHours;
            }
            set
            {
                // No format is imposed on working hours or the address. Whatever text arrives is
                // stored as it is, null included.
                if (workingHours == value)
                {
                    return;
                }
                workingHours = value;
                NotifyPropertyChanged("WorkingHours");
            }
        }

        private string address;
        public string Address
        {
            get
            {
                return address;
            }
            set
            {
                if (address == value)
                {
                    return;
                }
                address = value;
                // Raised after the field is updated, so handlers that read Address see the new
                // text.
                NotifyPropertyChanged("Address");
            }
        }
    }
}

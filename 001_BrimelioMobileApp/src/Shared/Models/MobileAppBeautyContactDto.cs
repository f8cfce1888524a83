/*
 * Bindable record of contact details shown with a news message: company name, phone, email, the
 * message text and a byte array named NewsMessageHash. Each setter returns early on an equal
 * value. Otherwise it raises PropertyChanged with the property's name.
 */
using Brimelio.MobileApp.Shared.Models;

namespace Brimelio.MobileApp.Shared.Models
{
    public class MobileAppBeautyContactDto : BaseModel
    {
        private string newsMessage;
        public string NewsMessage
        {
            get
            {
                return newsMessage;
            }
            set
            {
                // Strings compare by text, so assigning the same message again fires nothing. Null
                // and empty still count as different.
                if (newsMessage == value)
                {
                    return;
                }
                newsMessage = value;
                NotifyPropertyChanged("NewsMessage");
            }
        }

        private string companyName;
        public string CompanyName
        {
            get
            {
                return companyName;
            }
            set
            {
                if (companyName == value)
                {
                    return;
                }
                companyName = value;
                NotifyPropertyChanged("CompanyName");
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

        private byte[] newsMessageHash;
        public byte[] NewsMessageHash
        {
            get
            {
                return newsMessageHash;
            }
            set
            {
                // Arrays compare by reference here. A new array with identical bytes still raises
                // the event, while changing bytes inside the stored array raises nothing.
                if (newsMessageHash == value)
                {
                    return;
                }
                newsMessageHash = value;
                NotifyPropertyChanged("NewsMessageHash");
            }
        }
    }
}

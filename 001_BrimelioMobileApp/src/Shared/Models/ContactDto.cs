/*
 * Bindable contact record that can also check two of its current values. Most setters compare the
 * new value with the stored one and raise PropertyChanged only on a change. The auto-properties
 * near the end raise nothing. ValidateEmail and ValidateMobilePhone read the backing fields and
 * return false for null or empty. Otherwise they test the text against a fixed pattern without
 * changing it. FullName is computed on every read.
 */
using System;
using System.Text.RegularExpressions;

using Brimelio.MobileApp.Shared.Models;

namespace Brimelio.MobileApp.Shared.Models
{
    public class ContactDto : BaseModel
    {
        private Guid publicKey;
        public Guid PublicKey
        {
            get
            {
                return publicKey;
            }
            set
            {
                if (publicKey == value)
                {
                    return;
                }
                publicKey = value;
                NotifyPropertyChanged("PublicKey");
            }
        }

        private string firstName;
        public string FirstName
        {
            get
            {
                return firstName;
            }
            set
            {
                // String == compares text ordinally, so null and empty differ: moving from null to
                // "" still raises the event.
                if (firstName == value)
                {
                    return;
                }
                firstName = value;
                NotifyPropertyChanged("FirstName");
            }
        }

        private string lastName;
        public string LastName
        {
            get
            {
                return lastName;
            }
            set
            {
                if (lastName == value)
                {
                    return;
                }
                lastName = value;
                NotifyPropertyChanged("LastName");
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

        public bool ValidateEmail()
        {
            if (String.IsNullOrEmpty(email))
            {
                return false;
            }
            else
            {
                return Regex.IsMatch(email, @"^[a-zA-Z0-9][\w\.-]*[a-zA-Z0-9]@[a-zA-Z0-9][\w\.-]*[a-zA-Z0-9]\.[a-zA-Z][a-zA-Z\.]*[a-zA-Z]$");
            }
        }

        public string MobilePhone
        {
            get
            {
                return mobilePhone;
            }
            set
            {
                if (mobilePhone == value)
                {
                    return;
                }
                mobilePhone = value;
                NotifyPropertyChanged("MobilePhone");
            }
        }

        /// <summary>
        /// Accepts a four-digit prefix starting 07, 02 or 03, then optional whitespace, then two
        /// groups of three digits, each optionally followed by one whitespace. So "0721 123 456"
        /// and "0721123456" pass, "0621123456" fails on its prefix, and "+40721123456" fails at the
        /// first character. The {1}? still requires exactly one prefix.
        /// </summary>
        public bool ValidateMobilePhone()
        {
            if (String.IsNullOrEmpty(mobilePhone))
            {
                return false;
            }
            else
            {
                return Regex.IsMatch(mobilePhone, @"^(07[0-9]{1}[0-9]{1}|02[0-9]{2}|03[0-9]{2}){1}?(\s|)?([0-9]{3}(\s|)){2}$");
            }
        }
        private string mobilePhone;

        private DateTime? birthDate;
        public DateTime? BirthDate
        {
            get
            {
                return birthDate;
            }
            set
            {
                // Nullable Equals works even when birthDate holds no value. Two nulls compare
                // equal, so setting null again raises nothing, while null against a date counts as
                // a change. DateTime equality ignores Kind.
                if (birthDate.Equals(value))
                {
                    return;
                }
                birthDate = value;
                NotifyPropertyChanged("BirthDate");
            }
        }

        int points;
        public int Points
        {
            get { return points; }
            set
            {
                if (points == value)
                {
                    return;
                }
                points = value;
                NotifyPropertyChanged("Points");
            }
        }

        private string keyCode;
        public string KeyCode
        {
            get
            {
                return keyCode;
            }
            set
            {
                if (keyCode == value)
                {
                    return;
                }
                keyCode = value;
                NotifyPropertyChanged("KeyCode");
            }
        }

        private string categoryName;
        public string CategoryName
        {
            get
            {
                return categoryName;
            }
            set
            {
                if (categoryName == value)
                {
                    return;
                }
                categoryName = value;
                NotifyPropertyChanged("CategoryName");
            }
        }

        private string contactCode;
        public string ContactCode
        {
            get
            {
                return contactCode;
            }
            set
            {
                if (contactCode == value)
                {
                    return;
                }
                contactCode = value;
                NotifyPropertyChanged("ContactCode");
            }
        }

        /// <summary>
        /// Joins the two parts with one space and treats a null part as empty, so FirstName "Ana"
        /// with a null LastName gives "Ana ". No setter raises PropertyChanged for FullName.
        /// </summary>
        public string FullName
        {
            get { return FirstName + " " + LastName; }
        }

        private string customerIntelligenceCategoryName;
        public string CustomerIntelligenceCategoryName
        {
            get
            {
                return customerIntelligenceCategoryName;
            }
            set
            {
                if (customerIntelligenceCategoryName == value)
                {
                    return;
                }
                customerIntelligenceCategoryName = value;
                NotifyPropertyChanged("CustomerIntelligenceCategoryName");
            }
        }
        public string CustomerIntelligenceCategoryKey { get; set; }

        private decimal pointsValue;
        public decimal PointsValue
        {
            get
            {
                return pointsValue;
            }
            set
            {
                // Decimal == compares numeric value and ignores scale. So assigning 1.00m when
                // 1.0m is stored returns early, and the field keeps 1.0m, which prints as "1.0".
                if (pointsValue == value)
                {
                    return;
                }
                pointsValue = value;
                NotifyPropertyChanged("PointsValue");
            }
        }

        private decimal lastTransactionChances;
        public decimal LastTransactionChances
        {
            get
            {
                return lastTransactionChances;
            }
            set
            {
                if (lastTransactionChances == value)
                {
                    return;
                }
                lastTransactionChances = value;
                NotifyPropertyChanged("LastTransactionChances");
            }
        }

        private decimal contestChances;
        public decimal ContestChances
        {
            get
            {
                return contestChances;
            }
            set
            {
                if (contestChances == value)
                {
                    return;
                }
                contestChances = value;
                NotifyPropertyChanged("ContestChances");
            }
        }

        /// <summary>
        /// Like CustomerIntelligenceCategoryKey, these auto-properties raise no PropertyChanged, so
        /// a bound view picks up changes only when it reads them again.
        /// </summary>
        public Guid? UserKey { get; set; }
        public string PersonalIdentificationCode { get; set; }
        public short? Gender { get; set; }
        public bool IsPartner { get; set; }
    }
}

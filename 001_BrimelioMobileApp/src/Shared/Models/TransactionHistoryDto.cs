/*
 * Bindable summary of one closed bill: key, index text, close time, location name, payment and
 * discount amounts with VAT, and points. Each setter returns early on an equal value. Otherwise it
 * raises PropertyChanged with the property's name. The amounts are stored as given; nothing here
 * derives one from another or checks signs.
 */
using System;

using Brimelio.MobileApp.Shared.Models;

namespace Brimelio.MobileApp.Shared.Models
{
    public class TransactionHistoryDto : BaseModel
    {
        private Guid billPaymentBaseKey;
        public Guid BillPaymentBaseKey
        {
            get
            {
                return billPaymentBaseKey;
            }
            set
            {
                // Guid.Empty is the value before any key is set, so assigning it then raises
                // nothing.
                if (billPaymentBaseKey == value)
                {
                    return;
                }
                billPaymentBaseKey = value;
                NotifyPropertyChanged("BillPaymentBaseKey");
            }
        }

        private string billIndex;
        public string BillIndex
        {
            get
            {
                return billIndex;
            }
            set
            {
                // BillIndex is text, so "7" and "07" count as different values.
                if (billIndex == value)
                {
                    return;
                }
                billIndex = value;
                NotifyPropertyChanged("BillIndex");
            }
        }

        private DateTime closedOn;
        public DateTime ClosedOn
        {
            get
            {
                return closedOn;
            }
            set
            {
                // DateTime equality compares ticks only, so a value that differs only in Kind is
                // treated as unchanged.
                if (closedOn == value)
                {
                    return;
                }
                closedOn = value;
                NotifyPropertyChanged("ClosedOn");
            }
        }

        private string locationName;
        public string LocationName
        {
            get
            {
                return locationName;
            }
            set
            {
                if (locationName == value)
                {
                    return;
                }
                locationName = value;
                NotifyPropertyChanged("LocationName");
            }
        }

        private decimal paymentAmountWithVAT;
        public decimal PaymentAmountWithVAT
        {
            get
            {
                return paymentAmountWithVAT;
            }
            set
            {
                if (paymentAmountWithVAT == value)
                {
                    return;
                }
                paymentAmountWithVAT = value;
                NotifyPropertyChanged("PaymentAmountWithVAT");
            }
        }

        private decimal billDiscountAmountWithVAT;
        public decimal BillDiscountAmountWithVAT
        {
            get
            {
                return billDiscountAmountWithVAT;
            }
            set
            {
                // Decimal == ignores scale, so assigning 10.0m after 10m raises nothing and the
                // stored 10m is kept.
                if (billDiscountAmountWithVAT == value)
                {
                    return;
                }
                billDiscountAmountWithVAT = value;
                NotifyPropertyChanged("BillDiscountAmountWithVAT");
            }
        }

        private int pointsNumber;
        public int PointsNumber
        {
            get
            {
                return pointsNumber;
            }
            set
            {
                // Points are an int with no sign check, so a negative count is stored like any
                // other.
                if (pointsNumber == value)
                {
                    return;
                }
                pointsNumber = value;
                NotifyPropertyChanged("PointsNumber");
            }
        }
    }
}

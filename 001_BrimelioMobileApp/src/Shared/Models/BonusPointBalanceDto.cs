/*
 * Bindable record of one bonus-point entry: a key, a document date and number, and a point count.
 * Each setter returns early when the new value equals the stored one. Otherwise it stores the
 * value and raises PropertyChanged with the property's name as a string literal.
 */
using System;

using Brimelio.MobileApp.Shared.Models;

namespace Brimelio.MobileApp.Shared.Models
{
    public class BonusPointBalanceDto : BaseModel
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
                // The literal must match the property name. If the property is renamed and the
                // literal is not, bindings stop being notified.
                NotifyPropertyChanged("PublicKey");
            }
        }

        private DateTime documentDate;
        public DateTime DocumentDate
        {
            get
            {
                return documentDate;
            }
            set
            {
                // DateTime equality compares ticks only, so a value that differs only in Kind
                // counts as equal and is not stored.
                if (documentDate == value)
                {
                    return;
                }
                documentDate = value;
                NotifyPropertyChanged("DocumentDate");
            }
        }

        private string documentNumber;
        public string DocumentNumber
        {
            get
            {
                return documentNumber;
            }
            set
            {
                if (documentNumber == value)
                {
                    return;
                }
                documentNumber = value;
                NotifyPropertyChanged("DocumentNumber");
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

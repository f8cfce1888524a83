/*
 * Bindable record of one product line in a bill: bill key, product name, decimal quantity and
 * order value. Each setter stores a changed value and raises PropertyChanged with the property's
 * name. It does nothing for an equal value.
 */
using System;

using Brimelio.MobileApp.Shared.Models;

namespace Brimelio.MobileApp.Shared.Models
{
    public class TransactionDto : BaseModel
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
                // Guids compare by value; Guid.Empty is the default before a key is assigned.
                if (billPaymentBaseKey == value)
                {
                    return;
                }
                billPaymentBaseKey = value;
                NotifyPropertyChanged("BillPaymentBaseKey");
            }
        }

        private string productName;
        public string ProductName
        {
            get
            {
                return productName;
            }
            set
            {
                if (productName == value)
                {
                    return;
                }
                productName = value;
                NotifyPropertyChanged("ProductName");
            }
        }

        private decimal quantity;
        public decimal Quantity
        {
            get
            {
                return quantity;
            }
            set
            {
                // A decimal quantity allows fractions such as 1.5m. Since 2.0m and 2m compare
                // equal, swapping one for the other raises nothing and keeps the old scale.
                if (quantity == value)
                {
                    return;
                }
                quantity = value;
                NotifyPropertyChanged("Quantity");
            }

        }

        private decimal orderValue;
        public decimal OrderValue
        {
            get
            {
                return orderValue;
            }
            set
            {
                if (orderValue == value)
                {
                    return;
                }
                orderValue = value;
                NotifyPropertyChanged("OrderValue");
            }
        }
    }
}

/*
 * Bindable record of a service category with an id, a name and a position index. Each setter
 * returns early on an equal value. Otherwise it raises PropertyChanged with the property's name.
 */
using Brimelio.MobileApp.Shared.Models;

namespace Brimelio.MobileApp.Shared.Models
{
    public class MobileAppBeautyServiceCategoryDto : BaseModel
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
                // Ordinal string check, so a change of letter case alone still raises the event.
                if (name == value)
                {
                    return;
                }
                name = value;
                NotifyPropertyChanged("Name");
            }
        }

        private int positionIndex;
        public int PositionIndex
        {
            get
            {
                return positionIndex;
            }
            set
            {
                // Any int is accepted; nothing here stops two categories from sharing an index.
                if (positionIndex == value)
                {
                    return;
                }
                positionIndex = value;
                NotifyPropertyChanged("PositionIndex");
            }
        }
    }
}

/*
 * Bindable record of an image category: id, name, optional parent id, position index and level.
 * Setters raise PropertyChanged only when the value changes. Nothing here relates ParentId, Level
 * and PositionIndex to each other.
 */
using Brimelio.MobileApp.Shared.Models;

namespace Brimelio.MobileApp.Shared.Models
{
    public class MobileAppBeautyImageCategoryDto : BaseModel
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

        private int? parentId;
        public int? ParentId
        {
            get
            {
                return parentId;
            }
            set
            {
                // Uses lifted == on int?: null equals null, and null against 5 differs. So moving
                // between no parent and a parent raises the event.
                if (parentId == value)
                {
                    return;
                }
                parentId = value;
                NotifyPropertyChanged("ParentId");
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
                // Any int is accepted, negative values included.
                if (positionIndex == value)
                {
                    return;
                }
                positionIndex = value;
                NotifyPropertyChanged("PositionIndex");
            }
        }

        private int level;
        public int Level
        {
            get
            {
                return level;
            }
            set
            {
                // Level accepts any int; nothing here derives it from the parent chain.
                if (level == value)
                {
                    return;
                }
                level = value;
                NotifyPropertyChanged("Level");
            }
        }
    }
}

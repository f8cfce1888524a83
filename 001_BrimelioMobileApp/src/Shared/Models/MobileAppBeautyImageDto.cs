/*
 * Bindable record of an image: id, name, owning category id, full bytes, a separate size value,
 * thumbnail bytes, a Base64 string and an extension. Setters raise PropertyChanged on a change.
 * ImageValueBase64 is an auto-property and raises nothing. No field is derived from another, so
 * only the code that sets them keeps ImageSize, ImageValue and ImageValueBase64 in step.
 */
using Brimelio.MobileApp.Shared.Models;

namespace Brimelio.MobileApp.Shared.Models
{
    public class MobileAppBeautyImageDto : BaseModel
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

        private int mobileAppBeautyImageCategoryID;
        public int MobileAppBeautyImageCategoryID
        {
            get
            {
                return mobileAppBeautyImageCategoryID;
            }
            set
            {
                // Holds only the category's integer id; nothing here checks that such a category
                // exists.
                if (mobileAppBeautyImageCategoryID == value)
                {
                    return;
                }
                mobileAppBeautyImageCategoryID = value;
                NotifyPropertyChanged("MobileAppBeautyImageCategoryID");
            }
        }

        private byte[] imageValue;
        public byte[] ImageValue
        {
            get
            {
                return imageValue;
            }
            set
            {
                // Byte arrays compare by reference. A fresh array with the same bytes raises the
                // event, and editing the stored array in place raises nothing.
                if (imageValue == value)
                {
                    return;
                }
                imageValue = value;
                NotifyPropertyChanged("ImageValue");
            }
        }

        private long imageSize;
        public long ImageSize
        {
            get
            {
                return imageSize;
            }
            set
            {
                // ImageSize is a long set on its own; it is not read from ImageValue.Length.
                if (imageSize == value)
                {
                    return;
                }
                imageSize = value;
                NotifyPropertyChanged("ImageSize");
            }
        }

        private byte[] imageThumbnail;
        public byte[] ImageThumbnail
        {
            get
            {
                return imageThumbnail;
            }
            set
            {
                if (imageThumbnail == value)
                {
                    // Uses the same reference comparison as ImageValue.
                    return;
                }
                imageThumbnail = value;
                NotifyPropertyChanged("ImageThumbnail");
            }
        }

        /// <summary>
        /// Setting this does not decode into ImageValue, and setting ImageValue does not fill this.
        /// </summary>
        public string ImageValueBase64 { get; set; }

        private string imageExtension;
        public string ImageExtension
        {
            get
            {
                return imageExtension;
            }
            set
            {
                if (imageExtension == value)
                {
                    return;
                }
                imageExtension = value;
                NotifyPropertyChanged("ImageExtension");
            }
        }
    }
}

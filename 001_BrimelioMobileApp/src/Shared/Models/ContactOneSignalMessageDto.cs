/*
 * Bindable record of one push message: title, content, creation time, read flag, action type id,
 * link, image address and icon. Setters raise PropertyChanged only on a change. MessageContent
 * first rewrites line breaks. The ImageUrl and Icon setters also raise HasImage and HasIcon, which
 * are computed from those fields. ActionTypeLabel is an auto-property and raises nothing.
 */
using System;

using Xamarin.Forms;

using Environment = System.Environment;

namespace Brimelio.MobileApp.Shared.Models
{
    public class ContactOneSignalMessageDto : BaseModel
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

        private string messageTitle;
        public string MessageTitle
        {
            get
            {
                return messageTitle;
            }
            set
            {
                if (messageTitle == value)
                {
                    return;
                }
                messageTitle = value;
                NotifyPropertyChanged("MessageTitle");
            }
        }

        private string messageContent;
        public string MessageContent
        {
            get
            {
                return messageContent;
            }
            // "\r\n" is folded to "\r" first so each pair yields one line break, not two. A lone
            // "\n" is left untouched, so "a\nb" is stored as it is.
            set
            {
                // Every \r and \r\n becomes Environment.NewLine. For example, "a\r\nb" becomes
                // "a" + NewLine + "b". Null stays null.
                var processedMessage = value?.Replace("\r\n", "\r").Replace("\r", Environment.NewLine);

                // The comparison uses the rewritten text, so assigning "a\r\nb" after "a\rb"
                // raises nothing, since both rewrite to the same string.
                if (messageContent == processedMessage)
                {
                    return;
                }
                messageContent = processedMessage;
                NotifyPropertyChanged("MessageContent");
            }
        }

        private DateTime createdOn;
        public DateTime CreatedOn
        {
            get
            {
                return createdOn;
            }
            set
            {
                // DateTime equality compares ticks only, so a value that differs only in Kind is
                // treated as unchanged and not stored.
                if (createdOn == value)
                {
                    return;
                }
                createdOn = value;
                NotifyPropertyChanged("CreatedOn");
            }
        }

        private bool isRead;
        public bool IsRead
        {
            get
            {
                return isRead;
            }
            set
            {
                if (isRead == value)
                {
                    return;
                }
                isRead = value;
                NotifyPropertyChanged("IsRead");
            }
        }

        private int oneSignalNotificationActionTypeID;
        public int OneSignalNotificationActionTypeID
        {
            get
            {
                return oneSignalNotificationActionTypeID;
            }
            set
            {
                if (oneSignalNotificationActionTypeID == value)
                {
                    return;
                }
                oneSignalNotificationActionTypeID = value;
                NotifyPropertyChanged("OneSignalNotificationActionTypeID");
            }
        }

        private string externalLink;
        public string ExternalLink
        {
            get
            {
                return externalLink;
            }
            set
            {
                if (externalLink == value)
                {
                    return;
                }
                externalLink = value;
                NotifyPropertyChanged("ExternalLink");
            }
        }

        private string imageUrl;
        public string ImageUrl
        {
            get
            {
                return imageUrl;
            }
            set
            {
                if (imageUrl == value)
                {
                    return;
                }
                imageUrl = value;
                NotifyPropertyChanged("ImageUrl");
                // HasImage reads imageUrl and has no setter, so it is raised here to make bindings
                // read it again.
                NotifyPropertyChanged("HasImage");
            }
        }

        public string ActionTypeLabel { get; set; }

        private ImageSource icon;
        public ImageSource Icon
        {
            get
            {
                return icon;
            }
            set
            {
                if (icon == value)
                {
                    return;
                }
                icon = value;
                NotifyPropertyChanged("Icon");
                // HasIcon depends on icon, so it is raised here for the same reason.
                NotifyPropertyChanged("HasIcon");
            }
        }

        public bool HasIcon
        {
            get
            {
                // True for any non-null icon, whatever source it holds.
                return icon != null;
            }
        }

        public bool HasImage
        {
            get
            {
                // False for null or empty. A whitespace-only address still counts as having an
                // image.
                return !String.IsNullOrEmpty(imageUrl);
            }
        }
    }
}

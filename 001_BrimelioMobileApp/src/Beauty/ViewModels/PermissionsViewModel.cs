/*
 * Walks the user through one page for each device permission that is not yet granted:
 * notifications, contacts, location, and photos with camera. Each page shows a title, a message
 * and an animated image. Init must run first, because it builds the page list, sets PageNumbers
 * and shows the first page. Each ShowNextItem call then asks for the current page's permission,
 * records the answer in SinglePermissionResult and moves CurrentPageIndex on. Past the last page
 * it saves the app's current version to local settings and invokes ExitAction.
 * ShowSinglePermission asks for one permission directly, outside the page walk.
 */
using Brimelio.MobileApp.Beauty.Services;
using Brimelio.MobileApp.Shared.Models;
using Plugin.Settings;
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace Brimelio.MobileApp.Beauty.ViewModels
{
    public class PermissionsViewModel : BaseViewModel
    {
        /// <summary>
        /// Markup for the image web view. {0} takes a file name that resolves against the
        /// HtmlWebViewSource's BaseUrl, and the markup has no other braces, so string.Format leaves
        /// the rest intact.
        /// </summary>
        private const string html =
            @"<html>
                <body style='background: #000000;'>
                    <div style='overflow-y:hidden;overflow-x:hidden;'>
                        <img src='{0}' style='width:100%;height:100%;object-fit: contain;'/>
                    </div>
                </body>
            </html>";

        public Action ExitAction { get; set; }
        /// <summary>
        /// Holds the answer to the latest permission asked by ShowNextItem; each call resets it to
        /// false first.
        /// </summary>
        public bool SinglePermissionResult { get; private set; }

        /// <summary>
        /// Nullable because the item is a struct, and it stays null until Init finds at least one
        /// page.
        /// </summary>
        private RequiredPermissionItem? currentItem;
        public RequiredPermissionItem? CurrentItem
        {
            get => currentItem;
            set
            {
                currentItem = value;
                NotifyPropertyChanged();
            }
        }

        /// <summary>
        /// True once the index has moved past the last page. With 3 pages, index 2 gives 3 &lt; 3,
        /// which is false, and index 3 gives 3 &lt; 4, which is true.
        /// </summary>
        public bool IsLastItem => PageNumbers < currentPageIndex + 1;

        private short currentPageIndex;
        public short CurrentPageIndex
        {
            get => currentPageIndex;
            set
            {
                if (currentPageIndex == value)
                    return;

                currentPageIndex = value;
                NotifyPropertyChanged();
            }
        }

        private short pageNumbers;
        public short PageNumbers
        {
            get => pageNumbers;
            set
            {
                if (pageNumbers == value)
                    return;

                pageNumbers = value;
                NotifyPropertyChanged();
            }
        }

        private ObservableCollection<RequiredPermissionItem> requiredPermisionsList;
        public ObservableCollection<RequiredPermissionItem> RequiredPermisionsList
        {
            get => requiredPermisionsList;
            set
            {
                if (requiredPermisionsList == value)
                    return;

                requiredPermisionsList = value;
                NotifyPropertyChanged();
            }
        }

        public CollectionView PermissionList { get; set; }

        public PermissionsViewModel()
        {
            requiredPermisionsList = new ObservableCollection<RequiredPermissionItem>();
        }

        /// <summary>
        /// A null type checks all four permissions, while a value checks only that one. Pages are
        /// added in the order notification, contact, location, photos. Index counts only the pages
        /// actually added, so it matches each item's position in the list.
        /// </summary>
        public async Task Init(RequiredPermissionsType? permissionsType)
        {
            short index = 0;
            var baseUrl = Static.AppShareManager.BaseUrl();

            // Notification state comes from the app's share manager, while the other permissions
            // use Xamarin.Essentials status checks.
            if ((!permissionsType.HasValue || permissionsType == RequiredPermissionsType.Notification) && !Static.AppShareManager.NotificationsPermissionEnabled())
            {
                requiredPermisionsList.Add(new RequiredPermissionItem
                {
                    Index = index++,
                    RequiredPermissionsType = RequiredPermissionsType.Notification,
                    HtmlSource = new HtmlWebViewSource { BaseUrl = baseUrl, Html = string.Format(html, "anim_notification.gif")
                    },
                    Title = "Notificari",
                    Message = "Vrem sa ramai la curent cu toate ofertele noastre.\nActivezi notificarile?"
                });
            }

            if ((!permissionsType.HasValue || permissionsType == RequiredPermissionsType.Contact) && await Permissions.CheckStatusAsync<Permissions.ContactsRead>() != PermissionStatus.Granted)
            {
                requiredPermisionsList.Add(new RequiredPermissionItem
                {
                    Index = index++,
                    RequiredPermissionsType = RequiredPermissionsType.Contact,
                    HtmlSource = new HtmlWebViewSource
                    {
                        BaseUrl = baseUrl,
                        Html = string.Format(html, "anim_gift.gif")
                    },
                    Title = "Contacte",
                    Message = "Ofera-i un cadou cuiva drag din lista de contacte.\nPermiti accesul?"
                });
            }

            if ((!permissionsType.HasValue || permissionsType == RequiredPermissionsType.Location) && await Permissions.CheckStatusAsync<Permissions.LocationWhenInUse>() != PermissionStatus.Granted)
            {
                requiredPermisionsList.Add(new RequiredPermissionItem
                {
                    Index = index++,
                    RequiredPermissionsType = RequiredPermissionsType.Location,
                    HtmlSource = new HtmlWebViewSource
                    {
                        BaseUrl = baseUrl,
                        Html = string.Format(html, "anim_map.gif")
                    },
                    Title = "Locatii",
                    Message = "Hai sa-ti recomandam salonul cel mai apropiat!\nPermiti accesul la locatie?"
                });
            }

            // iOS checks the photo library and other platforms check storage read. The page is
            // added when either that or the camera is not granted.
            if (!permissionsType.HasValue || permissionsType == RequiredPermissionsType.Photos)
            {
                var readStoragePermission = PermissionStatus.Denied;
                if (Device.RuntimePlatform == Device.iOS)
                    readStoragePermission = await Permissions.CheckStatusAsync<Permissions.Photos>();
                else
                    readStoragePermission = await Permissions.CheckStatusAsync<Permissions.StorageRead>();

                var cameraPermission = await Permissions.CheckStatusAsync<Permissions.Camera>();

                if (readStoragePermission != PermissionStatus.Granted || cameraPermission != PermissionStatus.Granted)
                {
                    requiredPermisionsList.Add(new RequiredPermissionItem
                    {
                        Index = index++,
                        RequiredPermissionsType = RequiredPermissionsType.Photos,
                        HtmlSource = new HtmlWebViewSource
                        {
                            BaseUrl = baseUrl,
                            Html = string.Format(html, "anim_storage.gif")
                        },
                        Title = "Galerie foto",
                        Message = "Adauga profilului tau o fotografie.\nPermiti accesul la fotografii si camera?"
                    });
                }
            }

            // PageNumbers is at most four, so the count always fits a short.
            PageNumbers = (short)requiredPermisionsList.Count;

            // With no pages, CurrentItem stays null and the first ShowNextItem call exits at once.
            if (pageNumbers > 0)
                CurrentItem = requiredPermisionsList.FirstOrDefault();
        }

        public async Task ShowNextItem()
        {
            // IsBusy drops repeated taps while a request is still open.
            if (IsBusy) return;

            IsBusy = true;
            var result = false;
            SinglePermissionResult = false;

            // With no page left there is nothing to ask: the walk ends here.
            if (currentPageIndex + 1 > PageNumbers)
            {
                IsBusy = false;
                OnExitAction();
                return;
            }

            // Whenever PageNumbers is above zero, Init has set CurrentItem, so the guard above
            // keeps this read to that case. Location is asked with showMessage false, while
            // contacts and photos show their message.
            switch (CurrentItem.Value.RequiredPermissionsType)
            {
                case RequiredPermissionsType.Contact:
                    result = await ShowContactPermission();
                    break;
                case RequiredPermissionsType.Location:
                    result = await App.GetPermission<Permissions.LocationWhenInUse>(false, "locatie");
                    break;
                case RequiredPermissionsType.Notification:
                    result = await ShowNotificationPermission();
                    break;
                case RequiredPermissionsType.Photos:
                    result = await ShowStoragePermission();
                    break;
                default:
                    break;
            }

            SinglePermissionResult = result;
            IsBusy = false;
            // The index advances whatever the answer, so a refused permission is not asked again
            // in this walk.
            CurrentPageIndex++;

            // While pages remain, the next list item becomes current. After the last one, the walk
            // ends through the same exit as the early return above.
            if (!IsLastItem)
                CurrentItem = requiredPermisionsList[currentPageIndex];
            else
                OnExitAction();
        }

        /// <summary>
        /// Stores the running app version in the local settings and saves them before handing
        /// control to ExitAction.
        /// </summary>
        private void OnExitAction()
        {
            Models.LocalApplicationSettings.Instance.CurrentVersion = Static.AppShareManager.CurrentVersion();
            Models.LocalApplicationSettings.Instance.Save();

            ExitAction?.Invoke();
        }

        /// <summary>
        /// Returns the request's task without awaiting it, and an unmatched type gives null.
        /// Contacts and notifications ignore showMessage.
        /// </summary>
        public Task<bool> ShowSinglePermission(RequiredPermissionsType requiredPermissionsType, bool showMessage)
        {
            Task<bool> getPermissionTask = null;
            switch (requiredPermissionsType)
            {
                case RequiredPermissionsType.Contact:
                    getPermissionTask = ShowContactPermission();
                    break;
                case RequiredPermissionsType.Location:
                    getPermissionTask = App.GetPermission<Permissions.LocationWhenInUse>(showMessage, "locatie");
                    break;
                case RequiredPermissionsType.Notification:
                    getPermissionTask = ShowNotificationPermission();
                    break;
                case RequiredPermissionsType.Photos:
                    getPermissionTask = ShowStoragePermission(showMessage);
                    break;
                default:
                    break;
            }

            return getPermissionTask;
        }

        /// <summary>
        /// Notification permission goes through App's own request rather than a Xamarin.Essentials
        /// permission type.
        /// </summary>
        private Task<bool> ShowNotificationPermission()
        {
            return App.GetNotificationPermission();
        }

        private Task<bool> ShowContactPermission()
        {
            return App.GetPermission<Permissions.ContactsRead>(true, "contacte");
        }

        /// <summary>
        /// The camera is asked only after the gallery or storage permission is granted, so true
        /// means both were granted.
        /// </summary>
        private async Task<bool> ShowStoragePermission(bool showMessage = true)
        {
            var result = false;
            if (Device.RuntimePlatform == Device.iOS)
                result = await App.GetPermission<Permissions.Photos>(showMessage, "galerie foto");
            else
                result = await App.GetPermission<Permissions.StorageRead>(showMessage, "fisiere");

            if (result)
                result = await App.GetPermission<Permissions.Camera>(showMessage, "camera foto");

            return result;
        }
    }

    /// <summary>
    /// Value type, so the list and CurrentItem each hold their own copy.
    /// </summary>
    public struct RequiredPermissionItem
    {
        public short Index { get; set; }
        public RequiredPermissionsType RequiredPermissionsType { get; set; }
        public string Title { get; set; }
        public string Message { get; set; }
        public HtmlWebViewSource HtmlSource { get; set; }
    }

}

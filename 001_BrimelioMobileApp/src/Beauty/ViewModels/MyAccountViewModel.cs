/*
 * Backs the account screen. The constructor takes the signed-in user from Static.CurrentUser and
 * shows a placeholder photo. When a user exists, it also loads the loyalty tier and starts an
 * asynchronous fetch of the stored photo and the warranty list. Property setters raise change
 * notifications so bound views refresh, and the birth date setter also sends the new date to the
 * data service. Commands open the QR code, referral and cards pages, pick and upload a new photo,
 * or show an info popup.
 */
using System;
using System.IO;
using System.Net.Http;
using System.Windows.Input;
using Brimelio.MobileApp.Beauty.Interfaces;
using Brimelio.MobileApp.Beauty.Models;
using Brimelio.MobileApp.Beauty.Services;
using Brimelio.MobileApp.Beauty.Views;
using Brimelio.MobileApp.Shared.Models;
using Xamarin.Forms;

namespace Brimelio.MobileApp.Beauty.ViewModels
{
    /// <summary>
    /// The signed-in user's account: profile, photo, birth date, loyalty tier and warranties.
    /// </summary>
    public class MyAccountViewModel : BaseViewModel
    {
        /// <summary>
        /// Starts as the bundled placeholder and is replaced only by a non-empty downloaded or
        /// uploaded photo.
        /// </summary>
        private ImageSource photoSource;
        private WarrantyServiceDto[] warrantyServiceList;

        public ContactDto Account { get; private set; }
        public CustomerCategoryBonusManager CustomerCategoryManager { get; private set; }

        public ICommand ImageTapCommand { get; private set; }
        public ICommand ShowQRCodeCommand { get; private set; }
        public ICommand ShowBonusInfoCommand { get; private set; }
        public ICommand LinkReferralCommand { get; private set; }
        public ICommand NavigateToCards { get; private set; }
        public ICommand ShowWarrantyInfoCommand { get; private set; }

        public ImageSource PhotoSource
        {
            get
            {
                return photoSource;
            }

            set
            {
                if (photoSource == value)
                {
                    return;
                }

                photoSource = value;

                NotifyPropertyChanged("PhotoSource");
            }
        }

        /// <summary>
        /// A changed date is posted to the server.
        /// </summary>
        public DateTime BirthDate
        {
            get
            {
                // With no signed-in user the picker shows today's date rather than failing on a
                // null account.
                return Account?.BirthDate ?? DateTime.Today;
            }

            set
            {
                // Skipping an unchanged value stops a binding that pushes the same date back from
                // posting it to the server again.
                if (Account == null || Account.BirthDate == value)
                {
                    return;
                }

                Account.BirthDate = value;
                NotifyPropertyChanged("BirthDate");
                // The call is not awaited, so the setter returns before the server answers.
                DataService.SetApplicationUserBirthDate(value).ConfigureAwait(false);
            }
        }

        public bool HasCustomerCategoryName => !string.IsNullOrEmpty(Account?.CustomerIntelligenceCategoryName);

        public WarrantyServiceDto[] WarrantyServiceList
        {
            get
            {
                return warrantyServiceList;
            }

            set
            {
                // No equality check: every assignment raises both notifications, the second
                // because WarrantyServiceListVisible is derived from this list.
                warrantyServiceList = value;

                NotifyPropertyChanged("WarrantyServiceList");
                NotifyPropertyChanged("WarrantyServiceListVisible");
            }
        }

        public bool WarrantyServiceListVisible => warrantyServiceList != null && warrantyServiceList.Length > 0;

        public MyAccountViewModel()
        {
            Account = Static.CurrentUser;
            CustomerCategoryManager = new CustomerCategoryBonusManager();
            PhotoSource = ImageSource.FromFile("user.png");
            // Without a user, neither the tier nor the server data is loaded, and the placeholder
            // photo stays.
            if (Account != null)
            {
                CustomerCategoryManager.LoadData(Account.CustomerIntelligenceCategoryName);
                // Not awaited: the constructor returns at once, and the photo and warranties
                // arrive later through the property setters.
                LoadData();
            }
        }

        public override void InitializeCommands()
        {
            ImageTapCommand = new Command(OnImageTapCommandExecute);
            // Account is read when the command runs, not when it is built; with no user the QR
            // page gets a null hash.
            ShowQRCodeCommand = new Command(async () => await Static.NavigationService.NavigateToQRCode(Account == null ? null : Static.GetAppCodeHash(Account)));
            ShowBonusInfoCommand = new Command(() => ShowInfo("Bonus", "Nivelul tau de client si bonusul lui."));
            LinkReferralCommand = new Command(async () => await Static.NavigationService.NavigateToLinkReferral());
            NavigateToCards = new Command(async () => await Static.NavigationService.NavigateToMyCards());
            ShowWarrantyInfoCommand = new Command(() => ShowInfo("Garantie Servicii", "Serviciile tale aflate in garantie."));
        }

        private async void LoadData()
        {
            try
            {
                // An exception from either request is caught below and only written to the
                // console, leaving the current photo and list as they were.
                var photo = await DataService.GetApplicationUserPhotoAsync(Account.PublicKey);
                if (photo != null && photo.Length > 0)
                {
                    // The factory makes a new MemoryStream on each call, so the image can be read
                    // more than once from the same byte array.
                    PhotoSource = ImageSource.FromStream(() => new MemoryStream(photo));
                }

                // A null answer becomes an empty array, so WarrantyServiceListVisible turns false
                // instead of the list staying unset.
                WarrantyServiceList = await DataService.GetWarrantyServiceListAsync(Account.PublicKey) ?? new WarrantyServiceDto[0];
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.ToString());
            }
        }

        /// <summary>
        /// After the photos permission, the picked picture is uploaded and then shown.
        /// </summary>
        private async void OnImageTapCommandExecute()
        {
            // Short-circuit order: the permission page is shown only when there is a user and
            // IsBusy is not set; a refused permission ends the tap.
            if (Account == null || IsBusy || !await Static.NavigateToSinglePermissions(RequiredPermissionsType.Photos))
            {
                return;
            }

            var photo = await DependencyService.Get<IPicturePicker>().GetImageBytesAsync();
            // Null or empty bytes mean the picker closed without a choice, so nothing is uploaded.
            if (photo == null || photo.Length == 0)
            {
                return;
            }

            IsLoadingAction(true);
            var content = new MultipartFormDataContent();
            // The picture goes as a multipart part named "file" with the file name photo.jpg.
            content.Add(new ByteArrayContent(photo), "file", "photo.jpg");
            if (await DataService.SetApplicationUserPhotoAsync(Account.PublicKey, content))
            {
                // On success the picked bytes are shown directly, without fetching the photo
                // again.
                PhotoSource = ImageSource.FromStream(() => new MemoryStream(photo));
            }
            else
            {
                // Not awaited, so the loading state below is cleared while the message is still
                // shown.
                MessageBox.Instance.ShowAsync("Fotografia nu a putut fi salvata.");
            }
            // Reached after both outcomes, so the loading state set above is cleared whether the
            // upload succeeded or not.
            IsLoadingAction(false);
        }

        private void ShowInfo(string title, string text)
        {
            var modal = new ModalPopupPage();
            modal.TitleContent = title;
            modal.OkContent = "OK";
            modal.OnOk = () => { modal.Close(); };
            modal.SetContent(new Label { Text = text, TextColor = Color.Black, Margin = new Thickness(20) });
            modal.CancelIsHidden = true;
            modal.Show();
        }
    }
}

/*
 * Central static helper for the app: it lazily resolves and caches platform services through
 * DependencyService, holds session state such as the signed-in contact and loaded category lists,
 * and offers date, query-string, hash and QR helpers. The account flow runs through SetAccount,
 * which loads the contact for the stored key code and registers push ids. LogOut and RemoveAccount
 * each confirm with the user first; LogOut then clears local state, and RemoveAccount asks the
 * server to delete the account. CurrentUser is the shared state most account helpers read; it is
 * null before SetAccount succeeds and after LogOut. Several hash helpers mix in the current local
 * date, so their output changes at midnight.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Essentials;
using Brimelio.MobileApp.Beauty.Helpers;
using Brimelio.MobileApp.Beauty.Interfaces;
using Brimelio.MobileApp.Beauty.Models;
using Brimelio.MobileApp.Beauty.Services;
using Brimelio.MobileApp.Beauty.ViewModels;
using Brimelio.MobileApp.Beauty.Views;
using Brimelio.MobileApp.Shared.Models;
using ZXing.QrCode;
using ZXing.Net.Mobile.Forms;
using XLocation = Xamarin.Essentials.Location;

namespace Brimelio.MobileApp.Beauty
{
    public static class Static
    {
        /// <summary>
        /// Backing fields for the lazily resolved service properties below; each stays null until
        /// its property is first read.
        /// </summary>
        static ICacheManager mainCacheManager;
        static IApplicationManager applicationManager;
        static IAppShare appShareManager;
        static IMessageBox messageService;
        static INavigationService navigationService;

        /// <summary>
        /// Sets IsEnabled on the UI thread, so it can be called from background continuations; the
        /// returned task completes after the main-thread action runs.
        /// </summary>
        public static Task EnableView(VisualElement element)
        {
            return Device.InvokeOnMainThreadAsync(() =>
            {
                Task.Delay(1000);
                element.IsEnabled = true;
            });
        }

        /// <summary>
        /// Creates a fresh PermissionsViewModel per call and returns its result, which
        /// GetGeoLocation treats as granted or refused; showMessage is passed through unchanged.
        /// </summary>
        public static async Task<bool> NavigateToSinglePermissions(RequiredPermissionsType permission, bool showMessage = true)
        {
            PermissionsViewModel permissionsViewModel = new PermissionsViewModel();
            return await permissionsViewModel.ShowSinglePermission(permission, showMessage);
        }

        /// <summary>
        /// Returns null when location permission is refused or when any step throws; exceptions are
        /// only written to the console.
        /// </summary>
        public static async Task<XLocation> GetGeoLocation()
        {
            XLocation xlocation = null;
            try
            {

                // Prompts only when the when-in-use permission isn't already granted.
                if (await Permissions.CheckStatusAsync<Permissions.LocationWhenInUse>() != PermissionStatus.Granted)
                {
                    if (!await NavigateToSinglePermissions(RequiredPermissionsType.Location))
                    {
                        return null;
                    }
                }


                // Best accuracy with a ten-second timeout; the platform call may itself yield
                // null, which is returned as is.
                var request = new GeolocationRequest(GeolocationAccuracy.Best, TimeSpan.FromSeconds(10));
                xlocation = await Geolocation.GetLocationAsync(request);
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.ToString());
            }

            return xlocation;
        }

        /// <summary>
        /// Signed-in contact; set by SetAccount and cleared by LogOut.
        /// </summary>
        public static ContactDto CurrentUser { get; set; }
        public static Xamarin.Forms.ImageSource Background { get; set; }

        /// <summary>
        /// Resolved from DependencyService on first read and cached; if resolution returns null,
        /// the next read tries again.
        /// </summary>
        public static ICacheManager MainCacheManager
        {
            get
            {
                if (mainCacheManager == null)
                {
                    mainCacheManager = DependencyService.Get<ICacheManager>();
                }

                return mainCacheManager;
            }
        }

        /// <summary>
        /// Same lazy resolve-and-cache pattern as MainCacheManager.
        /// </summary>
        public static IApplicationManager ApplicationManager
        {
            get
            {
                if (applicationManager == null)
                {
                    applicationManager = DependencyService.Get<IApplicationManager>();
                }

                return applicationManager;
            }
        }

        public static IAppShare AppShareManager
        {
            get
            {
                if (appShareManager == null)
                {
                    appShareManager = DependencyService.Get<IAppShare>();
                }

                return appShareManager;
            }
        }

        /// <summary>
        /// Hands the url to the OS launcher; an invalid url string or a launch failure lands in the
        /// catch, which shows a message to the user.
        /// </summary>
        public static async void OpenSharedApplication(string url)
        {
            try
            {
                await Launcher.OpenAsync(new Uri(url));
            }
            catch (Exception e)
            {
                Console.WriteLine(e.ToString());
                // Not awaited, so the method finishes without waiting for the dialog.
                MessageService.ShowAsync("Aplicatia nu este instalata.");
            }
        }

        public static async Task<MobileAppBeautyImageDto> GetBeautyCreationImage(int id)
        {
            return await DataService.GetFullImage(id);
        }

        public static IMessageBox MessageService
        {
            get
            {
                if (messageService == null)
                {
                    messageService = DependencyService.Get<IMessageBox>();
                }

                return messageService;
            }
        }

        public static INavigationService NavigationService
        {
            get
            {
                if (navigationService == null)
                {
                    navigationService = DependencyService.Get<INavigationService>();
                }

                return navigationService;
            }
        }

        public static IEnumerable<MobileAppBeautyImageCategoryDto> CreationImageCategories { get; set; }
        public static IEnumerable<MobileAppBeautyServiceCategoryDto> ServiceCategories { get; set; }

        /// <summary>
        /// Keeps the calendar day and sets the time to 23:59:59, e.g. 14:30 on any day becomes
        /// 23:59:59 that same day.
        /// </summary>
        public static DateTime AddEndTime(DateTime Data)
        {
            return Data.Date + new TimeSpan(23, 59, 59);
        }

        /// <summary>
        /// Drops the time of day, giving midnight at the start of the same day.
        /// </summary>
        public static DateTime AddStartTime(DateTime Data)
        {
            return Data.Date + new TimeSpan(0, 0, 0);
        }

        /// <summary>
        /// The 's' pattern yyyy-MM-ddTHH:mm:ss, independent of device culture and without a time
        /// zone; AllowSmsRequest parses this form back.
        /// </summary>
        public static string DBDateTime(DateTime data)
        {
            return data.ToString("s", CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Day 1 at midnight of dt's month; Kind becomes Unspecified because this constructor sets
        /// no Kind.
        /// </summary>
        public static DateTime FirstDayOfMonth_OnDate(DateTime dt)
        {
            return new DateTime(dt.Year, dt.Month, 1);
        }

        public static async Task<bool> CheckConnection()
        {
            return await DataService.MainDataService.IsConnectedToService();
        }

        /// <summary>
        /// 350 is used both as the encoded size and as the requested layout size, and the white
        /// ContentView gives a light background behind the code.
        /// </summary>
        public static ContentView GetQRCode(string codeValue)
        {
            var barcodeImageView = new ZXingBarcodeImageView
            {
                BarcodeFormat = ZXing.BarcodeFormat.QR_CODE,
                BarcodeOptions = new QrCodeEncodingOptions
                {
                    Height = 350,
                    Width = 350
                },
                BarcodeValue = codeValue,
                VerticalOptions = LayoutOptions.CenterAndExpand,
                HorizontalOptions = LayoutOptions.CenterAndExpand
            };
            barcodeImageView.WidthRequest = 350;
            barcodeImageView.HeightRequest = 350;
            var addressFrameContent = new ContentView()
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand,
                BackgroundColor = Color.White,
                Content = barcodeImageView
            };

            return addressFrameContent;
        }

        /// <summary>
        /// Prompts only when the installed build isn't the latest and opens the store only if the
        /// user confirms; any failure, including the version lookup, is swallowed.
        /// </summary>
        public static async Task ValidateVersion()
        {
            try
            {
                if (await CrossLatestVersion.Current.IsUsingLatestVersion() == false)
                {
                    if (await MessageBox.Instance.ShowAsync("Este disponibila o noua versiune a acestei aplicatii. Doriti sa actualizati aplicatia acum ? ", "Versiune", "Da", "Nu") == true)
                    {
                        await CrossLatestVersion.Current.OpenAppInStore();
                    }
                }
            }
            catch
            {

            }
        }

        /// <summary>
        /// Returns the user's answer; on yes it clears the stored key code and contact key,
        /// persists them, drops CurrentUser and tells the root page's view model, when that page is
        /// a MainPage, that IsAuthenticated changed.
        /// </summary>
        public static async Task<bool> LogOut()
        {
            var msgResult = await new MessageBox().ShowAsync("Doresti sa-ti stergi contul de pe acest telefon?", "Stergere", "Da", "Nu");
            if (msgResult)
            {
                LocalApplicationSettings.Instance.KeyCode = "";
                LocalApplicationSettings.Instance.ContactKey = "";
                LocalApplicationSettings.Instance.Save();

                CurrentUser = null;

                (App.Navigation.NavigationStack[0] as MainPage)?.ViewModel?.NotifyPropertyChanged("IsAuthenticated");
            }

            return msgResult;
        }

        /// <summary>
        /// Returns without asking unless a contact with both name and phone is loaded, since both
        /// are sent to DataService.RemoveAccount.
        /// </summary>
        public static async Task RemoveAccount()
        {
            if (CurrentUser == null || string.IsNullOrEmpty(CurrentUser.FullName) || string.IsNullOrEmpty(CurrentUser.MobilePhone))
            {
                return;
            }

            var msgResult = await MessageBox.Instance.ShowAsync("Esti sigur(a) ca vrei sa-ti stergi contul?", "Stergere cont", "Sunt sigur(a)", "Nu");
            if (!msgResult)
            {
                return;
            }

            // Only sends the request; local settings and CurrentUser are left as they are.
            bool removed = await DataService.RemoveAccount(CurrentUser.FullName, CurrentUser.MobilePhone);

            if (removed)
            {
                // Result dialogs aren't awaited, so the task completes before the user dismisses
                // them.
                MessageBox.Instance.ShowAsync("Un email a fost trimis catre echipa noastra de suport." +
                                              System.Environment.NewLine +
                                              "In cel mai scurt timp vei fi contactat prin telefon.");
            }
            else
            {
                MessageBox.Instance.ShowAsync("O eroare de pe serverul nostru a impiedicat operatiunea sa fie indeplinita cu sucess!" +System.Environment.NewLine+
            "Te rugam sa inceci mai tarziu sau sa contactezi echipa noastra de suport prin telefon");
            }
        }

        /// <summary>
        /// Null becomes an empty string, so a missing field yields an empty value rather than
        /// throwing; other characters are percent-encoded, e.g. a space becomes %20 and + becomes
        /// %2B.
        /// </summary>
        public static string EscapeQueryValue(string value)
        {
            return System.Uri.EscapeDataString(value ?? string.Empty);
        }

        /// <summary>
        /// With validateUser and a contact that has a UserKey and identification code, returns a
        /// hash of the trimmed code joined by '+' to the local date as year-MM-dd, e.g. code ' X1 '
        /// on the 5th of March hashes 'X1+&lt;year&gt;-03-05'. Otherwise returns a query string
        /// with email, phone, name and category, the category defaulting to 'Butterfly'. contact
        /// must not be null.
        /// </summary>
        public static string GetAccountUrl(ContactDto contact, bool validateUser = true)
        {
            if (validateUser)
            {
                if (contact.UserKey != null && !string.IsNullOrEmpty(contact.PersonalIdentificationCode))
                {
                    return Shared.Helpers.Static.MD5Hash($"{contact.PersonalIdentificationCode.Trim()}+{DateTime.Now.Year}-{DateTime.Now.Month.ToString("d2")}-{DateTime.Now.Day.ToString("d2")}");
                }
            }


            return $"email={EscapeQueryValue(contact.Email)}&phone={EscapeQueryValue(contact.MobilePhone)}&name={EscapeQueryValue(contact.FullName)}&ci={EscapeQueryValue(contact.CustomerIntelligenceCategoryName ?? "Butterfly")}";
        }

        public static string GetAccountBody(ContactDto contact)
        {
            // The key hashes the local date in dd-MM-yyyy order, unlike the year-first order in
            // GetAccountUrl, so any check of it has to rebuild the same string on the same day.
            var key = Shared.Helpers.Static.MD5Hash($"{DateTime.Now.Day.ToString("d2")}-{DateTime.Now.Month.ToString("d2")}-{DateTime.Now.Year}");
            // Name and phone are trimmed before escaping; email is escaped untrimmed.
            return $"name={EscapeQueryValue(contact.FullName?.Trim())}&phone={EscapeQueryValue(contact.MobilePhone?.Trim())}&email={EscapeQueryValue(contact.Email)}&ci={EscapeQueryValue(contact.CustomerIntelligenceCategoryName ?? "Butterfly")}&key={key}";
        }

        public static string GetAppCodeHash(ContactDto contact)
        {
            // A null KeyCode contributes an empty segment, so the hashed text starts with '-'.
            return Shared.Helpers.Static.MD5Hash($"{contact.KeyCode}-{DateTime.Now.Day.ToString("d2")}-{DateTime.Now.Month.ToString("d2")}-{DateTime.Now.Year}");
        }

        /// <summary>
        /// Loads the contact for the stored key code; on success makes it CurrentUser and registers
        /// push notification ids using its PublicKey, otherwise returns false and leaves
        /// CurrentUser unchanged.
        /// </summary>
        public static async Task<bool> SetAccount()
        {
            bool result = false;
            ContactDto userAccount = await DataService.GetApplicationUserAsync(LocalApplicationSettings.Instance.KeyCode);

            if (userAccount != null)
            {
                CurrentUser = userAccount;
                DataService.SetOneSignalUserId();
                App.OneSignalSetExternalUserId(userAccount.PublicKey.ToString());
                result = true;
            }

            return result;
        }

        /// <summary>
        /// Allows one SMS request per ten minutes measured from the stored timestamp, e.g. last
        /// request at 10:00 gives false at 10:04 and true at 10:12. The timestamp is updated only
        /// when allowed and saveTime is true, so a check with saveTime false starts no new window.
        /// The stored value must parse as a date, or Parse throws.
        /// </summary>
        public static bool AllowSmsRequest(bool saveTime)
        {
            bool result = true;
            var lastMessageDate = DateTime.Parse(Settings.LastSmsRequestDate);

            if (DateTime.Now.Subtract(lastMessageDate).TotalMinutes < 10)
            {
                result = false;
            }
            else if (saveTime)
            {
                Settings.LastSmsRequestDate = Static.DBDateTime(DateTime.Now);
            }

            return result;
        }

        public static void FireBaseLogEvent(string text)
        {
            // Resolved on every call; if no implementation is registered, the event is dropped.
            var analyticsService = DependencyService.Get<IFirebaseAnalyticsService>();
            analyticsService?.AnalyticsLogEvent(text, null);
        }


        /// <summary>
        /// Explicit values fix each member's integer, so reordering the members doesn't change the
        /// numbers they map to.
        /// </summary>
        public enum OneSignalNotificationActionType
        {
            FaraActiune = 0,
            Lifestyle_Ponturi = 1,
            Oferte = 2,
            Progarmari_ConfiguratorServici = 3,
            Galerie = 4,
            Chat = 5,
            ContulMeu = 6,
            Francize = 7,
            Juridic = 8,
            Angajari = 9,
            VreauInSUA = 10,
            Magazin = 11,
            Blog = 12,
            Donatie = 13,
            Abonamente = 14,
            Cadou = 15,
            Contact = 16,
            Play=17

        }
    }
}

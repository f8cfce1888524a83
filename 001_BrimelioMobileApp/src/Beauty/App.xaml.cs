/*
 * Acts as the Xamarin.Forms application object. It builds the page shell, registers services,
 * starts analytics and crash reporting, sets up OneSignal push, and turns notification action IDs
 * into screen navigation. The constructor wraps MainPage in a NavigationPage inside a
 * MasterMainPage and publishes both through static properties. The static navigation helpers later
 * find MainPage again through RootPage.Detail, so they depend on the constructor having run.
 * OneSignal starts at launch only if notification permission is already on; otherwise it starts
 * later, when GetNotificationPermission finds permission enabled. Subscription callbacks store the
 * push user ID in LocalApplicationSettings.
 */
using System;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Xamarin.Essentials;
using DLToolkit.Forms.Controls;
using Brimelio.MobileApp.Beauty.Views;
using Brimelio.MobileApp.Beauty.Interfaces;
using Microsoft.AppCenter;
using Microsoft.AppCenter.Analytics;
using Microsoft.AppCenter.Crashes;
using OneSignalSDK.Xamarin.Core;
using OneSignalSDK.Xamarin;
using Brimelio.MobileApp.Beauty.Models;

[assembly: XamlCompilation(XamlCompilationOptions.Compile)]
namespace Brimelio.MobileApp.Beauty
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class App : Application
	{
        /// <summary>
        /// Set to false whenever a push notification is opened; nothing in this class sets it to
        /// true.
        /// </summary>
        public static bool LastUnreadMessageShowed { get; set; }

        /// <summary>
        /// Assigned only at the end of the constructor, so it is still null while InitOneSignal and
        /// page construction run.
        /// </summary>
        public static App Instance { get; private set; }
        /// <summary>
        /// This is the stack of the inner NavigationPage that wraps MainPage, not of the
        /// MasterMainPage shell.
        /// </summary>
        public static INavigation Navigation { get; private set; }
        public static MasterMainPage RootPage { get; private set; }
		public App ()
		{
			InitializeComponent();
            // Without permission, OneSignal stays uninitialized until GetNotificationPermission
            // finds notifications enabled and calls InitOneSignal itself.
            if(Static.AppShareManager.NotificationsPermissionEnabled())
            {
                InitOneSignal();
            }

            //Intializing the FlowListView
            FlowListView.Init();
            //Registering Dependency Service
            DependencyService.Register<Interfaces.IMessageBox, MessageBox>();
            // These are registered before MainPage is constructed below, so a DependencyService
            // lookup made during that construction finds them.
            DependencyService.Register<INavigationService, NavigationService>();
            var navigationPage = new NavigationPage(new MainPage())
            {
                BarBackgroundColor = Color.Black,
                BarTextColor = Color.White
            };
            Navigation = navigationPage.Navigation;
            // GetMainPage relies on this layout, where Detail is the NavigationPage and its root
            // page is MainPage.
            RootPage = new MasterMainPage(navigationPage);

            MainPage = RootPage;
            Instance = this;
		}

		/// <summary>
		/// Runs after the constructor; the key string holds one secret per platform, and AppCenter
		/// uses the entry for the running OS.
		/// </summary>
		protected override void OnStart ()
		{
			// Handle when your app starts
			AppCenter.Start("android=<APPCENTER_ANDROID_SECRET>;" +
                            "ios=<APPCENTER_IOS_SECRET>;", 
                            typeof(Analytics), typeof(Crashes));

            base.OnStart();
		}

        /// <summary>
        /// Casts the raw integer to the enum; a value that matches no case falls through the switch
        /// and nothing happens. Several helpers here are async void or synchronous and are not
        /// awaited, so the returned Task can complete before their navigation finishes.
        /// </summary>
        public static async Task NavigationAction(int actionTypeID)
        {
            switch ((Static.OneSignalNotificationActionType)actionTypeID)
            {
                case Static.OneSignalNotificationActionType.Lifestyle_Ponturi:
                    await NavigateToTips();
                    break;
                case Static.OneSignalNotificationActionType.Oferte:
                    await Static.NavigationService.NavigateToOffers();
                    break;
                case Static.OneSignalNotificationActionType.Progarmari_ConfiguratorServici:
                    NavigateToSchedule();
                    break;
                case Static.OneSignalNotificationActionType.Galerie:
                    await Static.NavigationService.NavigateToGallery();
                    break;
                case Static.OneSignalNotificationActionType.Chat:
                    NavigateToWhatsApp();
                    break;
                case Static.OneSignalNotificationActionType.ContulMeu:
                    NavigateToMyAccount();
                    break;
                case Static.OneSignalNotificationActionType.Francize:
                    await Static.NavigationService.NavigateToFranciza();
                    break;
                case Static.OneSignalNotificationActionType.Juridic:
                    await Static.NavigationService.NavigateToLegal();
                    break;
                case Static.OneSignalNotificationActionType.Angajari:
                    await Static.NavigationService.NavigateToHiring();
                    break;
                case Static.OneSignalNotificationActionType.Magazin:
                    NavigateToShop();
                    break;
                case Static.OneSignalNotificationActionType.Blog:
                    await Static.NavigationService.NavigateToBlog();
                    break;
                case Static.OneSignalNotificationActionType.Donatie:
                    await Static.NavigationService.NavigateToDonation();
                    break;
                case Static.OneSignalNotificationActionType.Abonamente:
                    await Static.NavigationService.NavigateToSubscriptions();
                    break;
                case Static.OneSignalNotificationActionType.Cadou:
                    NavigateToGift();
                    break;
                case Static.OneSignalNotificationActionType.Contact:
                    NavigateToContact();
                    break;
                case Static.OneSignalNotificationActionType.Play:
                    NavigateToPlay();
                    break;
            }
        }

        /// <summary>
        /// On Android, AppShareManager.OpenApp is given the package name and returns false when the
        /// app cannot be opened, and that case shows a message here. On other platforms
        /// NavigationService.OpenApp receives the message text instead.
        /// </summary>
        public async static void NavigateToWhatsApp()
        {
            string url = "https://wa.me/message/EXAMPLECHAT01";
            if (Device.RuntimePlatform == "Android")
            {
                if (!Static.AppShareManager.OpenApp(url,
                    "WhatsApp nu este instalat", "com.whatsapp"))
                {
                    // Not awaited, so the method returns while the dialog is still showing.
                    MessageBox.Instance.ShowAsync(
                        "WhatsApp nu este instalat");
                }
            }
            else
            {
                await Static.NavigationService.OpenApp(url,
                    "WhatsApp nu este instalat");
            }
        }

        /// <summary>
        /// This helper and those below it return silently when GetMainPage cannot find MainPage,
        /// for example when Detail has been replaced by another page.
        /// </summary>
        private static void NavigateToMyAccount()
        {
            var mainPage = App.GetMainPage();
            if (mainPage == null)
            {
                return;
            }
            mainPage.ViewModel.NavigateToMyAccount(true);
        }

        private static async void NavigateToSchedule()
        {
            var mainPage = App.GetMainPage();
            if (mainPage == null)
            {
                return;
            }
            await mainPage.ViewModel.NavigateToSchedule(true);
        }

        private static async Task NavigateToTips()
        {
            var mainPage = App.GetMainPage();
            if (mainPage == null)
            {
                return;
            }
            await mainPage.ViewModel.NavigateToTips(true);
        }
        
        private static void NavigateToShop()
        {
            var mainPage = App.GetMainPage();
            if (mainPage == null)
            {
                return;
            }
            // The shop, gift, contact and play helpers run view-model commands with a null
            // parameter.
            mainPage.ViewModel.NavigateToShopCommand.Execute(null);
        }
        
        private static void NavigateToGift()
        {
            var mainPage = App.GetMainPage();
            if (mainPage == null)
            {
                return;
            }
            mainPage.ViewModel.NavigateToGiftCommand.Execute(null);
        }
        
        private static void NavigateToContact()
        {
            var mainPage = App.GetMainPage();
            if (mainPage == null)
            {
                return;
            }
            mainPage.ViewModel.NavigateToContactCommand.Execute(null);
        }
        
        private static void NavigateToPlay()
        {
            var mainPage = App.GetMainPage();
            if (mainPage == null)
            {
                return;
            }
            mainPage.ViewModel.NavigateToPlayCommand.Execute(null);
        }

        /// <summary>
        /// Returns null when Detail is not a NavigationPage or its root is not a MainPage. It reads
        /// RootPage, not the current top page, so it still finds MainPage when other pages have
        /// been pushed on top.
        /// </summary>
        private static MainPage GetMainPage()
        {
            var navigationPage = App.RootPage.Detail as NavigationPage;
            if (navigationPage == null)
            {
                return null;
            }
            var mainPage = navigationPage.RootPage as MainPage;
            return mainPage;
        }

        /// <summary>
        /// Called from the constructor and from GetNotificationPermission. It reads the current
        /// subscription state right away, so a device that is already subscribed gets its user ID
        /// stored without waiting for a change event.
        /// </summary>
        public static void InitOneSignal()
        {
            OneSignal.Default.Initialize("<ONESIGNAL_APP_ID>");
            //notifications received
            OneSignal.Default.NotificationOpened += Default_NotificationOpened;
            OneSignal.Default.PushSubscriptionStateChanged += Default_PushSubscriptionStateChanged;
            var state = OneSignal.Default.PushSubscriptionState;
            if (state != null)
            {
                // The ID is stored only when the device is subscribed and has a non-empty ID;
                // otherwise any value saved earlier stays unchanged.
                if (state.isSubscribed && !string.IsNullOrEmpty(state.userId))
                {
					Console.WriteLine("oneSignal_UserID:" + state.userId);
                    LocalApplicationSettings.Instance.
                        OneSignalUserId = state.userId;
                }
            }
            // Privacy consent and location sharing are both turned off after Initialize and the
            // handler subscriptions.
            OneSignal.Default.RequiresPrivacyConsent = false;

            OneSignal.Default.ShareLocation = false;
        }

        /// <summary>
        /// Logs the new ID on every change but stores it only while subscribed. Unsubscribing keeps
        /// the last stored ID.
        /// </summary>
        private static void Default_PushSubscriptionStateChanged(PushSubscriptionState current, PushSubscriptionState previous)
        {
            Console.WriteLine("oneSignal_UserID:" + current.userId);

            if (current.isSubscribed)
            {
                LocalApplicationSettings.Instance.
                    OneSignalUserId = current.userId;
            }
        }

        /// <summary>
        /// A null or empty ID is ignored, and any exception from the SDK is swallowed, so the
        /// caller gets no signal of failure.
        /// </summary>
        public static void OneSignalSetExternalUserId(string externalUserId)
        {
            try
            {
                if (!string.IsNullOrEmpty(externalUserId))
                {
                    OneSignal.Default.SetExternalUserId(externalUserId);
                }
            }
            catch
            {

            }
        }

        static void Default_NotificationOpened(NotificationOpenedResult result)
        {
            LastUnreadMessageShowed = false;
        }

        //give push permission
        public static async Task<bool> GetNotificationPermission()
        {
            // First asks through AppShareManager. If that reports no permission, a second dialog
            // offers to open the system settings.
            if (!(await Static.AppShareManager.RequestNotificationPermission(
                "Vrem sa ramai la curent cu toate ofertele noastre.\nActivezi notificarile?")))
            {
                if (await MessageBox.Instance.ShowAsync(
                    "Vrem sa ramai la curent cu toate ofertele noastre.\nActivezi notificarile?",
                    "Notificari", "Accepta", "Renunta"))
                {
                    // ShowSettingsUI does not wait for the user, so the check below usually still
                    // sees the old state and returns false. Permission granted in settings is
                    // picked up only on a later call or the next launch.
                    AppInfo.ShowSettingsUI();
                }
            }
            // The result comes from this fresh check and not from the request above, so it matches
            // the actual permission state at this moment.
            var permit = Static.AppShareManager.NotificationsPermissionEnabled();
            if (permit)
            {
                InitOneSignal();
            }
            return permit;
        }

        /// <summary>
        /// Checks the status first, so no prompt appears when permission is already granted. Only a
        /// Denied result with showMessage true shows the settings dialog. Every other non-granted
        /// status, or Denied with showMessage false, returns false without any message through the
        /// final comparison.
        /// </summary>
        public static async Task<bool> GetPermission<TPermission>(
            bool showMessage,
            string permissionName)
            where TPermission : Permissions.BasePermission, new()
        {
            var res = await Permissions.CheckStatusAsync<TPermission>();
            if (res == PermissionStatus.Granted)
            {
                return true;
            }
            res = await Permissions.RequestAsync<TPermission>();
            if (res == PermissionStatus.Denied && showMessage)
            {
                // permissionName is inserted into the message text shown to the user.
                if (await MessageBox.Instance.ShowAsync(
                    $"Te rog sa modifici permisiunea pentru {permissionName} din setarile aplicatiei.",
                    "Permisiune", "Accepta", "Renunta"))
                {
                    AppInfo.ShowSettingsUI();
                }
                // Returns false even when the user opens settings, because the change happens
                // after this method has returned.
                return false;
            }
            return res == PermissionStatus.Granted;
        }
    }
}

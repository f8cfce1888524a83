/*
 * Holds the main menu's state and routes its commands. Most commands first pass through
 * CheckAuthentication, which pushes the sign-in page for a signed-out user and returns false,
 * before they navigate through Static.NavigationService. RefreshData reloads a stored account and
 * may stop at the permissions screen. It then sets NewMessage and shows the last unread message
 * once while App.LastUnreadMessageShowed is unset. Last it walks the start screens, using
 * startScreen as a counter that only moves forward, so each screen is looked at once for the life
 * of this view model.
 */
using System;
using System.Threading.Tasks;
using System.Windows.Input;
using Brimelio.MobileApp.Beauty.Models;
using Brimelio.MobileApp.Beauty.Services;
using Brimelio.MobileApp.Beauty.Views;
using Xamarin.Forms;

namespace Brimelio.MobileApp.Beauty.ViewModels
{
    /// <summary>
    /// The main menu: sign-in state, the new-message dot and the screens opened from the menu or
    /// on start.
    /// </summary>
    public class MainPageViewModel : BasePageViewModel
    {
        /// <summary>
        /// Backs the new-message dot on the menu.
        /// </summary>
        private bool newMessage;
        /// <summary>
        /// Survey, operator evaluation and USA promotion are each looked at once per run.
        /// </summary>
        private int startScreen;

        /// <summary>
        /// Read from Static.CurrentUser on every access and never announced, so each check sees the
        /// current sign-in state.
        /// </summary>
        public bool IsAuthenticated => Static.CurrentUser != null;

        public bool NewMessage
        {
            get
            {
                return newMessage;
            }

            set
            {
                if (newMessage == value)
                {
                    return;
                }

                newMessage = value;

                NotifyPropertyChanged("NewMessage");
            }
        }

        public ICommand NavigateToNewsCommand { get; private set; }
        public ICommand NavigateToScheduleCommand { get; private set; }
        public ICommand NavigateToOffersCommand { get; private set; }
        public ICommand NavigateToTipsCommand { get; private set; }
        public ICommand NavigateToContactCommand { get; private set; }
        public ICommand NavigateToMyAccountCommand { get; private set; }
        public ICommand NavigateToShopCommand { get; private set; }
        public ICommand NavigateToGiftCommand { get; private set; }
        public ICommand NavigateToPlayCommand { get; private set; }

        public override void InitializeCommands()
        {
            // News, Offers, Shop, Gift and Play need a signed-in user. Contact opens without one.
            // Schedule, Tips and My account go through the public methods with
            // authenticationRequired set to true.
            NavigateToNewsCommand = new Command(async () => { if (await CheckAuthentication(true)) await Static.NavigationService.NavigateToNews(); });
            NavigateToScheduleCommand = new Command(async () => await NavigateToSchedule(true));
            NavigateToOffersCommand = new Command(async () => { if (await CheckAuthentication(true)) await Static.NavigationService.NavigateToOffers(); });
            NavigateToTipsCommand = new Command(async () => await NavigateToTips(true));
            NavigateToContactCommand = new Command(async () => await Static.NavigationService.NavigateToContact());
            // NavigateToMyAccount is async void, so this command does not wait for it to finish.
            NavigateToMyAccountCommand = new Command(() => NavigateToMyAccount(true));
            NavigateToShopCommand = new Command(async () => { if (await CheckAuthentication(true)) await Static.NavigationService.NavigateToShop(); });
            NavigateToGiftCommand = new Command(async () => { if (await CheckAuthentication(true)) await Static.NavigationService.NavigateToGift(); });
            NavigateToPlayCommand = new Command(async () => { if (await CheckAuthentication(true)) await Static.NavigationService.NavigateToPlay(); });
        }

        public Task<bool> CheckConnection()
        {
            return Static.CheckConnection();
        }

        /// <summary>
        /// Reloads the stored account, then shows what is waiting for the user: the permissions of
        /// a new app version, the new-message dot and last unread message, and the start screens.
        /// </summary>
        public async Task RefreshData()
        {
            try
            {
                // The account is reloaded only when none is loaded and a key code is stored.
                if (Static.CurrentUser == null && !string.IsNullOrEmpty(LocalApplicationSettings.Instance.KeyCode))
                {
                    await Static.SetAccount();
                }

                // When the stored version differs from the running one and NavigateToPermissions
                // returns true, the rest of the refresh is skipped. The stored version is not
                // updated here.
                if (LocalApplicationSettings.Instance.CurrentVersion != Static.AppShareManager.CurrentVersion()
                    && await Static.NavigationService.NavigateToPermissions())
                {
                    return;
                }

                if (!IsAuthenticated)
                {
                    // A signed-out user gets no dot, and no server calls are made.
                    NewMessage = false;
                    return;
                }

                var contactKey = Static.CurrentUser.PublicKey;
                NewMessage = await DataService.GetUnreadMessageHistoryCount(contactKey) > 0;
                if (NewMessage && !App.LastUnreadMessageShowed)
                {
                    // The flag is set before the message is fetched, so a null message or a closed
                    // box is not shown again while the flag stays set.
                    App.LastUnreadMessageShowed = true;
                    var message = await DataService.GetLastUnreadMessage(contactKey);
                    // If ShowAsync returns true, the news page opens and the start screens wait
                    // for a later refresh.
                    if (message != null && await MessageBox.Instance.ShowAsync(message.MessageContent, message.MessageTitle, "Vezi", "Inchide"))
                    {
                        await Static.NavigationService.NavigateToNews();
                        return;
                    }
                }

                // The start screens open one at a time, only while the main page itself is shown;
                // one found while another page covers it waits for the user's return.
                for (; startScreen < 3; startScreen++)
                {
                    // Example: startScreen is 0 and there is no survey, so it becomes 1. Visits
                    // are found and the page is shown, so startScreen is set to 2 before the
                    // evaluation opens, and the next refresh starts at the USA promotion.
                    var open = await GetStartScreen(startScreen);
                    if (!MainPageIsShown)
                    {
                        // If another page covers the main page, the fetched screen is dropped and
                        // startScreen is not advanced, so the same screen is fetched again on a
                        // later refresh.
                        return;
                    }

                    if (open != null)
                    {
                        // The counter is advanced before the screen opens, so a refresh during or
                        // after it does not offer the same screen again.
                        startScreen++;
                        await open();
                        return;
                    }
                }
            }
            catch (Exception ex)
            {
                // On any failure the error is only logged, and startScreen keeps its value.
                Console.WriteLine(ex.ToString());
            }
        }

        /// <summary>
        /// True only when no modal page is open and the root page is the only page on the
        /// navigation stack.
        /// </summary>
        private static bool MainPageIsShown => App.Navigation.ModalStack.Count == 0 && App.Navigation.NavigationStack.Count == 1;

        /// <summary>
        /// The start screen that waits for the user, ready to open; null when there is none.
        /// </summary>
        private async Task<Func<Task>> GetStartScreen(int screen)
        {
            // Needs a signed-in user; RefreshData calls this only after its IsAuthenticated check.
            var contactKey = Static.CurrentUser.PublicKey;
            switch (screen)
            {
                case 0:
                    var survey = await DataService.GetSurveyList(contactKey);
                    // The delegate captures the survey fetched now, so the screen opens with that
                    // data.
                    return survey == null ? null : (Func<Task>)(() => Static.NavigationService.NavigateToSurvey(survey));
                case 1:
                    var visits = await DataService.GetUserEvaluationUnprocessedTransaction(contactKey);
                    return visits == null || visits.Length == 0 ? null : (Func<Task>)(() => Static.NavigationService.NavigateToOperatorEvaluation(visits));
                default:
                    // This case covers screen 2 and any higher number; the promotion is offered
                    // only while LastTransactionChances is above zero.
                    return Static.CurrentUser.LastTransactionChances <= 0 ? null : (Func<Task>)Static.NavigationService.NavigateToUSAPromotion;
            }
        }

        /// <summary>
        /// Opens the sign-in screen: an existing account, a new account or the help.
        /// </summary>
        public async Task HandleAuthentication()
        {
            var page = new BasePage(true);
            var view = new RegisterView(page);
            page.SetContent(view, BasePage.ContentType.RegisterView, BasePage.ActionBarType.ActionBarBack, true);
            // The page is pushed rather than shown as a modal, so MainPageIsShown is false while
            // it stays open.
            await App.Navigation.PushAsync(page);
        }

        /// <summary>
        /// With authenticationRequired, a signed-out user is sent to sign in and false is returned.
        /// </summary>
        private async Task<bool> CheckAuthentication(bool authenticationRequired)
        {
            if (!authenticationRequired || IsAuthenticated)
            {
                return true;
            }

            await HandleAuthentication();
            // Returns false after pushing the sign-in page, so the caller does not go on to its
            // target.
            return false;
        }

        public async void NavigateToMyAccount(bool authenticationRequired)
        {
            if (await CheckAuthentication(authenticationRequired))
            {
                await Static.NavigationService.NavigateToMyAccount();
            }
        }

        public async Task NavigateToSchedule(bool authenticationRequired)
        {
            if (await CheckAuthentication(authenticationRequired))
            {
                // The account query string from GetAccountUrl is appended to the schedule page's
                // address.
                var url = Static.GetAccountUrl(Static.CurrentUser, false);
                await Static.NavigationService.NavigateToUrl("https://interactive.app-portal.example/programari-app?" + url);
            }
        }

        public async Task NavigateToTips(bool authenticationRequired)
        {
            if (await CheckAuthentication(authenticationRequired))
            {
                await Static.NavigationService.NavigateToTips(Static.CurrentUser);
            }
        }
    }
}

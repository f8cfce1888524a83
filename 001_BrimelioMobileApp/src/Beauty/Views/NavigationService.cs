/*
 * Builds the app's screens and pushes them onto the shared App.Navigation stack. Each view is
 * wrapped in a BasePage, and SetContent tags that page with a ContentType, an action bar style and
 * a flag before PushAsync or PushModalAsync runs. Many methods first search the navigation or
 * modal stack for a BasePage with the same ContentType and stop if one is found, so that screen is
 * not stacked twice. Web destinations mostly go through NavigateToUrl, which shows a base address
 * plus account query text from Static inside an in-app WebNavigatorPage. Some methods return the
 * created view, or the user's answer, so callers can keep working with it.
 */
using System;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Essentials;
using Brimelio.MobileApp.Shared.Models;
using System.Linq;
using Brimelio.MobileApp.Beauty.Services;
using Brimelio.MobileApp.Beauty.ViewModels;
using Brimelio.MobileApp.Beauty.Models;
using System.Globalization;
using Brimelio.MobileApp.Beauty.Interfaces;

namespace Brimelio.MobileApp.Beauty.Views
{
    public class NavigationService : INavigationService
    {

        #region Navigation 
        /// <summary>
        /// Users with a UserKey go to the web account page. Everyone else gets the native
        /// MyAccountView, which is pushed only if no page of that type is already on the stack.
        /// </summary>
        public async Task NavigateToMyAccount()
        {
            if (Static.CurrentUser.UserKey.HasValue)
                await GoToUserAccount();
            else
            {
                var basePage_MyAccount = GetBasePageFromNavigationStack(BasePage.ContentType.MyAccountView);
                if (basePage_MyAccount != null)
                    return;

                var page_MyAccount = new BasePage(false);
                var view_MyAccount = new MyAccountView(page_MyAccount);
                page_MyAccount.SetContent(view_MyAccount, BasePage.ContentType.MyAccountView, BasePage.ActionBarType.ActionBarBack, true);
                await App.Navigation.PushAsync(page_MyAccount);
            }
        }


        /// <summary>
        /// Appends the user's account query to a portal path. Without a PersonalIdentificationCode
        /// it shows a message box and navigates nowhere.
        /// </summary>
        private async Task GoToUserAccount()
        {
            var url = Static.GetAccountUrl(Static.CurrentUser);

            if (!string.IsNullOrEmpty(Static.CurrentUser.PersonalIdentificationCode))
            {
                url = "https://interactive.app-portal.example/angajat/" + url;
            }
            else
            {
                MessageBox.Instance.ShowAsync("CNP-ul nu este completat in sistem!");
                return;
            }

            await NavigateToUrl(url);
        }

        /// <summary>
        /// Does nothing when no user is signed in. Otherwise it fetches an external token keyed by
        /// the user's mobile phone and appends it after the account query, so the page opens only
        /// once the token call has finished.
        /// </summary>
        public async Task NavigateToMyCards()
        {
            if (Static.CurrentUser != null)
            {
                var userProfileUrl = Static.GetAccountUrl(Static.CurrentUser);
                var token = await DataService.GetExternalToken(Static.CurrentUser.MobilePhone);
                var url = "https://interactive.app-portal.example/cards?" + userProfileUrl + "&token=" + token;
                await NavigateToUrl(url);
            }
        }

		/// <summary>
		/// Follows the same pattern as the cards page, but adds no token.
		/// </summary>
		public async Task NavigateToLinkReferral()
		{
			if (Static.CurrentUser != null)
			{
				var basicPath = Static.GetAccountUrl(Static.CurrentUser);
				var url = "https://interactive.app-portal.example/referral?" + basicPath;
				await NavigateToUrl(url);
			}
		}

        /// <summary>
        /// The location is optional: when GetGeoLocation returns null, the bare address is used.
        /// Invariant culture keeps a dot as the decimal separator, so the value is written as 44.43
        /// rather than 44,43 under a comma-decimal locale.
        /// </summary>
        public async Task NavigateToContact()
        {
            string url = "https://www.app-portal.example/contact-app";
            var location = await Static.GetGeoLocation();

            if (location != null)
                url = $"{url}?latitude={location.Latitude.ToString(CultureInfo.InvariantCulture)}&longitude={location.Longitude.ToString(CultureInfo.InvariantCulture)}";

            var page = new BasePage(false);
            var view = new WebNavigatorPage(page, url);
            page.SetContent(view, BasePage.ContentType.WebNavigatorPage, BasePage.ActionBarType.ActionBarBack, true);
            await App.Navigation.PushAsync(page);
        }

        /// <summary>
        /// Returns null when a KeyCodeRegistration page is already stacked, so callers must check
        /// for null before using the returned view. Like the phone number and account registration
        /// pages, this page is built with BasePage(true), whereas most screens here use false.
        /// </summary>
        public async Task<KeyCodeRegistrationView> NavigateToKeyCodeRegistration()
        {
            var basePage = GetBasePageFromNavigationStack(BasePage.ContentType.KeyCodeRegistration);
            if(basePage != null)
                return null;

            var page = new BasePage(true);
            var view = new KeyCodeRegistrationView(page);
            page.SetContent(view, BasePage.ContentType.KeyCodeRegistration, BasePage.ActionBarType.ActionBarBack, true);
            await App.Navigation.PushAsync(page);

            return view;
        }

        /// <summary>
        /// Returns null if a PhoneNumber page already exists; otherwise it returns the new view
        /// after the push.
        /// </summary>
        public async Task<PhoneNumberView> NavigateToPhoneNumber()
        {
            var basePage = GetBasePageFromNavigationStack(BasePage.ContentType.PhoneNumber);
            if (basePage != null)
                return null;

            var page = new BasePage(true);
            var view = new PhoneNumberView(page);
            page.SetContent(view, BasePage.ContentType.PhoneNumber, BasePage.ActionBarType.ActionBarBack, true);
            await App.Navigation.PushAsync(page);

            return view;
        }

        /// <summary>
        /// Passes false as the second GetAccountUrl argument, as the offers, tips and subscriptions
        /// methods also do. What that flag does is decided inside Static.
        /// </summary>
        public async Task NavigateToDonation()
        {
            if (Static.CurrentUser != null)
            {
                var url = Static.GetAccountUrl(Static.CurrentUser, false);

                await NavigateToUrl("https://interactive.app-portal.example/donatii-app?" + url);
            }
        }

        /// <summary>
        /// The page is pushed before LoadData runs, so the news screen appears first and fills in
        /// afterwards. Nothing follows the load, so ConfigureAwait(false) does not affect later UI
        /// work. This is also the only SetContent call here whose last argument is false.
        /// </summary>
        public async Task NavigateToNews()
        {
            var basePageNews = GetBasePageFromNavigationStack(BasePage.ContentType.NewsView);
            if (basePageNews != null)
                return;

            var page = new BasePage(false);
            var view = new NewsView(page);
            page.SetContent(view, BasePage.ContentType.NewsView, BasePage.ActionBarType.ActionBarBack, false);
            await App.Navigation.PushAsync(page);
            await view.ViewModel.LoadData().ConfigureAwait(false);
        }

        /// <summary>
        /// Searches the modal stack rather than the navigation stack, because the survey is pushed
        /// modally and has no action bar.
        /// </summary>
        public async Task NavigateToSurvey(SurveyDto survey)
        {
            var basePage = GetBasePageFromModalStack(BasePage.ContentType.SurveyView);
            if (basePage != null)
                return;

            var page = new BasePage(false);
            var view = new SurveyView(page, survey);
            page.SetContent(view, BasePage.ContentType.SurveyView, BasePage.ActionBarType.None, true);
            await App.Navigation.PushModalAsync(page);
        }

        public async Task NavigateToGift()
        {
            var basePageGift = GetBasePageFromNavigationStack(BasePage.ContentType.GiftView);
            if (basePageGift != null)
                return;

            var page = new BasePage(false);
            var view = new GiftView(page);
            page.SetContent(view, BasePage.ContentType.GiftView, BasePage.ActionBarType.ActionBarBack, true);
            await App.Navigation.PushAsync(page);
        }

        /// <summary>
        /// Returns false when a permissions page is already stacked. It also returns false when
        /// Init leaves no CurrentItem, and in that case it saves the current app version to local
        /// settings without showing anything. True means the page was pushed.
        /// </summary>
        public async Task<bool> NavigateToPermissions()
        {
            var basePagePermission = GetBasePageFromNavigationStack(BasePage.ContentType.Permissions);
            if (basePagePermission != null)
                return false;

            var view = new PermissionView();
            await view.ViewModel.Init(null);
            if (!view.ViewModel.CurrentItem.HasValue)
            {
                LocalApplicationSettings.Instance.CurrentVersion = Static.AppShareManager.CurrentVersion();
                LocalApplicationSettings.Instance.Save();
                return false;
            }

            var page = new BasePage(false);
            page.SetContent(view, BasePage.ContentType.Permissions, BasePage.ActionBarType.None, true);
            await App.Navigation.PushAsync(page);

            return true;
        }

        /// <summary>
        /// No duplicate check here. True means nothing needed asking; otherwise the result is the
        /// user's answer, once the page closes.
        /// </summary>
        public async Task<bool> NavigateToSinglePermissions(RequiredPermissionsType? permissionsType)
        {
            var view = new PermissionView();
            await view.ViewModel.Init(permissionsType);
            if (!view.ViewModel.CurrentItem.HasValue)
                return true;

            // The task completes when the view model raises ExitAction, and its value is
            // SinglePermissionResult. TrySetResult ignores any later raise instead of throwing.
            var answered = new TaskCompletionSource<bool>();
            view.ViewModel.ExitAction += () => answered.TrySetResult(view.ViewModel.SinglePermissionResult);
            var page = new BasePage(false);
            page.SetContent(view, BasePage.ContentType.Permissions, BasePage.ActionBarType.None, true);
            await App.Navigation.PushAsync(page);

            // Stays pending until ExitAction fires, so the caller's await lasts as long as the
            // page is open.
            return await answered.Task;
        }

        public async Task NavigateToBlog()
        {
            await NavigateToUrl("http://app-portal.example/blog-app");
        }

        public async Task NavigateToHiring()
        {
            await NavigateToUrl("http://app-portal.example/cariere-app");
        }

        public async Task NavigateToOffers()
        {
            var url = Static.GetAccountUrl(Static.CurrentUser, false);

            await NavigateToUrl("https://app-portal.example/calendar-app?" + url);
        }

        /// <summary>
        /// Each call pushes a fresh page with no duplicate check, so repeated calls stack several
        /// web pages. The body argument is handed to WebNavigatorPage unchanged.
        /// </summary>
        public async Task NavigateToUrl(string url, string body = null)
        {
            var page = new BasePage(false);
            var view = new WebNavigatorPage(page, url, body);
            page.SetContent(view, BasePage.ContentType.WebNavigatorPage, BasePage.ActionBarType.ActionBarBack, true);
            await App.Navigation.PushAsync(page);
        }

        /// <summary>
        /// Data is loaded before SetContent and the push, unlike the news screen, so this page
        /// appears already filled. The list is given both to the constructor and to LoadData.
        /// </summary>
        public async Task NavigateToOperatorEvaluation(UserEvaluationDto[] userEvaluationList)
        {
            var basePage = GetBasePageFromNavigationStack(BasePage.ContentType.OperatorEvaluationView);
            if (basePage != null)
                return;

            var page = new BasePage(false);
            var view = new OperatorEvaluationView(page, userEvaluationList);
            await view.ViewModel.LoadData(userEvaluationList);
            page.SetContent(view, BasePage.ContentType.OperatorEvaluationView, BasePage.ActionBarType.None, true);

            await App.Navigation.PushAsync(page);
        }

        /// <summary>
        /// A null or empty code shows nothing.
        /// </summary>
        public async Task NavigateToQRCode(string qrCodeValue)
        {
            if (string.IsNullOrEmpty(qrCodeValue))
                return;

            var basePage = GetBasePageFromNavigationStack(BasePage.ContentType.QRCodeView);
            if (basePage != null)
                return;

            var page = new BasePage(false);
            var view = new QRCodeView(qrCodeValue);
            page.SetContent(view, BasePage.ContentType.QRCodeView, BasePage.ActionBarType.ActionBarBack, true);

            await App.Navigation.PushAsync(page);
        }

        /// <summary>
        /// Has no duplicate check, like the campaign, franchise and legal screens.
        /// </summary>
        public async Task NavigateToUSAPromotion()
        {
            var page = new BasePage(false);
            var view = new USAPromotionView(page);
            page.SetContent(view, BasePage.ContentType.USAPromotionView, BasePage.ActionBarType.ActionBarBack, true);
            await App.Navigation.PushAsync(page);
        }

        public async Task NavigateToUSACampaign()
        {
            var page = new BasePage(false);
            var view = new WebNavigatorPage(page, "http://app-portal.example/america-app", null);
            page.SetContent(view, BasePage.ContentType.WebNavigatorPage, BasePage.ActionBarType.ActionBarBack, true);
            await App.Navigation.PushAsync(page);
        }

        public async Task NavigateToLegal()
        {
            var page = new BasePage(false);
            var view = new LegalView(page);
            page.SetContent(view, BasePage.ContentType.LegalView, BasePage.ActionBarType.None, true);
            await App.Navigation.PushModalAsync(page);
        }

        public async Task<AccountRegistrationView> NavigateToAccountRegistration(string mobilePhone)
        {
            var basePage = GetBasePageFromNavigationStack(BasePage.ContentType.AccountRegistrationView);
            if (basePage != null)
                return null;

            var page = new BasePage(true);
            var view = new AccountRegistrationView(page, mobilePhone);
            page.SetContent(view, BasePage.ContentType.AccountRegistrationView, BasePage.ActionBarType.ActionBarBack, true);
            await App.Navigation.PushAsync(page);

            return view;
        }

        public async Task NavigateToFranciza()
        {
            var page = new BasePage(false);
            var view = new WebNavigatorPage(page, "http://app-portal.example/franciza-app", null);
            page.SetContent(view, BasePage.ContentType.WebNavigatorPage, BasePage.ActionBarType.ActionBarBack, true);
            await App.Navigation.PushAsync(page);
        }

        /// <summary>
        /// Uses GetAccountBody instead of GetAccountUrl, and appends its text after the query mark.
        /// </summary>
        public async Task NavigateToGallery()
        {
            if (Static.CurrentUser != null)
            {
                var url = Static.GetAccountBody(Static.CurrentUser);

                await NavigateToUrl("https://interactive.app-portal.example/galerie-app?" + url);
            }
        }

        /// <summary>
        /// Awaits the photos permission request first. Its outcome is not checked, so the page
        /// opens whenever a user is signed in.
        /// </summary>
        public async Task NavigateToPlay()
        {
            
            // request photos permisions
            await Static.NavigateToSinglePermissions(RequiredPermissionsType.Photos, true);

            if (Static.CurrentUser != null)
            {
                var url = Static.GetAccountBody(Static.CurrentUser);
                await NavigateToUrl("https://interactive.app-portal.example/play?" + url);
            }
        }

        /// <summary>
        /// The account argument only gates the call: a null account returns early. The address
        /// itself is built from Static.CurrentUser. Coordinates are joined with an ampersand
        /// because the account query already follows the question mark.
        /// </summary>
        public async Task NavigateToTips(ContactDto account)
        {
            if (account == null)
                return;
            var baseUrl= Static.GetAccountUrl(Static.CurrentUser, false);
            string url = "https://interactive.app-portal.example/ponturi?" + baseUrl;
            var location = await Static.GetGeoLocation();
            if (location != null)
                url += $"&latitude={location.Latitude.ToString(CultureInfo.InvariantCulture)}&longitude={location.Longitude.ToString(CultureInfo.InvariantCulture)}";
            await NavigateToUrl(url);
        }

        public async Task NavigateToShop()
        {
            if (Static.CurrentUser != null)
            {
                var body = Static.GetAccountBody(Static.CurrentUser);
                await NavigateToUrl("https://shop-portal.example/app?" + body);
            }
        }

        public async Task NavigateToSubscriptions()
        {
            var userProfileUrl = Static.GetAccountUrl(Static.CurrentUser, false);
            var url = "https://interactive.app-portal.example/abonamente-app?" + userProfileUrl;
            await NavigateToUrl(url);
        }

        /// <summary>
        /// Hands the address to the system browser through Xamarin.Essentials; no page is pushed
        /// onto the app stack.
        /// </summary>
        public Task OpenBrowser(string url)
        {
            return Browser.OpenAsync(url);
        }

        /// <summary>
        /// Launcher.TryOpenAsync returns false when no app can handle the address. Both that case
        /// and a thrown exception show onErrorMessage when it is non-empty, and an exception is
        /// also written to the console. An empty url does nothing.
        /// </summary>
        public async Task OpenApp(string url, string onErrorMessage)
        {
            if (string.IsNullOrEmpty(url))
                return;

            try
            {
                if (!await Launcher.TryOpenAsync(url))
                {
                    if (!string.IsNullOrEmpty(onErrorMessage))
                        await MessageBox.Instance.ShowAsyncTask(onErrorMessage);
                }
            }
            catch (Exception ex)
            {
                if (!string.IsNullOrEmpty(onErrorMessage))
                    await MessageBox.Instance.ShowAsyncTask(onErrorMessage);

                Console.WriteLine(ex.ToString());
            }
        }

        /// <summary>
        /// Looks for a page of the given type anywhere in the navigation stack. If one is found, a
        /// single PopAsync is queued on the main thread, and PopAsync removes whatever page is on
        /// top. The found page is disposed at once, before the queued pop runs.
        /// </summary>
        public void NavigateToMain(BasePage.ContentType contentType)
        {
            var basePage = GetBasePageFromNavigationStack(contentType);

            if (basePage != null)
            {
                Device.BeginInvokeOnMainThread(async () =>
                {
                    await App.Navigation.PopAsync();
                });
                basePage.Dispose();
            }
        }
        #endregion

        #region Private Methods
        /// <summary>
        /// Returns null when there is no main page, navigation or non-empty stack. Otherwise it
        /// returns the first matching page counting from the root, which is index 0. Subclasses of
        /// BasePage are skipped, because the filter compares GetType exactly.
        /// </summary>
        private BasePage GetBasePageFromNavigationStack(BasePage.ContentType contentType)
        {
            if (Application.Current.MainPage == null || App.Navigation == null)
                return null;

            var navStack = App.Navigation.NavigationStack;
            if (navStack == null || navStack.Count == 0)
                return null;

            var allBasePages = navStack.Where(x => x.GetType() == typeof(BasePage)).Cast<BasePage>();
            if (allBasePages.Count() == 0)
                return null;

            return allBasePages.FirstOrDefault(x => x.CurrentContentType == contentType);
        }

        /// <summary>
        /// Performs the same search over ModalStack, but does not check for a main page first.
        /// </summary>
        private BasePage GetBasePageFromModalStack(BasePage.ContentType contentType)
        {
            var modalStack = App.Navigation.ModalStack;
            if (modalStack == null || modalStack.Count == 0)
                return null;

            var allBasePages = modalStack.Where(x => x.GetType() == typeof(BasePage)).Cast<BasePage>();
            if (allBasePages.Count() == 0)
                return null;

            return allBasePages.FirstOrDefault(x => x.CurrentContentType == contentType);
        }
        #endregion

    }
}

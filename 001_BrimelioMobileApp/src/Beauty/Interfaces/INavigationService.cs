/*
 * Declares the navigation contract: one member per destination screen, plus members for opening
 * URLs, other apps and the browser. All but one return a Task, and some yield a view or a bool to
 * the caller.
 */
using Brimelio.MobileApp.Beauty.Views;
using Brimelio.MobileApp.Shared.Models;
using System.Threading.Tasks;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace Brimelio.MobileApp.Beauty.Interfaces
{
    public interface INavigationService
    {
        Task NavigateToMyAccount();

        Task NavigateToNews();

        Task NavigateToContact();

        /// <summary>
        /// Hands a view object back to the caller, as NavigateToPhoneNumber and
        /// NavigateToAccountRegistration also do.
        /// </summary>
        Task<KeyCodeRegistrationView> NavigateToKeyCodeRegistration();

        Task<PhoneNumberView> NavigateToPhoneNumber();

        /// <summary>
        /// This is the only synchronous member, so callers cannot await it.
        /// </summary>
        void NavigateToMain(BasePage.ContentType contentType);

        Task NavigateToBlog();

        Task NavigateToOffers();

        Task NavigateToOperatorEvaluation(UserEvaluationDto[] userEvaluationList);

        Task NavigateToQRCode(string qrCodeValue);

        Task NavigateToUSAPromotion();

        Task NavigateToUSACampaign();

        Task NavigateToLegal();

        Task NavigateToHiring();

        Task NavigateToFranciza();

        /// <summary>
        /// body defaults to null, so callers may pass just a URL.
        /// </summary>
        Task NavigateToUrl(string url, string body = null);

        Task<AccountRegistrationView> NavigateToAccountRegistration(string mobilePhone);

        Task NavigateToTips(ContactDto account);

        Task NavigateToGallery();

        Task OpenApp(string url, string onErrorMessage);

        Task OpenBrowser(string url);

        Task NavigateToSurvey(SurveyDto survey);

        Task NavigateToGift();

        Task NavigateToShop();

        Task NavigateToDonation();

        Task NavigateToSubscriptions();

        Task NavigateToPlay();

        Task<bool> NavigateToPermissions();

        /// <summary>
        /// The argument is nullable, so a call may name no specific permission.
        /// </summary>
        Task<bool> NavigateToSinglePermissions(Beauty.ViewModels.RequiredPermissionsType? permissionsType);

        Task NavigateToMyCards();

        Task NavigateToLinkReferral();
    }
}

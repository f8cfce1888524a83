/*
 * Starts the survey from its prompt. The command marks the survey as read, closes the modal prompt
 * and opens the survey page in the app's URL view, prefilled with the current user's email, phone
 * and full name.
 */
using Brimelio.MobileApp.Beauty.Services;
using System.Windows.Input;
using Xamarin.Forms;

namespace Brimelio.MobileApp.Beauty.ViewModels
{
    public class SurveyViewModel : BaseViewModel
    {
        public ICommand SurveyCommand { get; private set; }
        public Shared.Models.SurveyDto Survey { get; set; }

        public SurveyViewModel()
        {

        }

        public override void InitializeCommands()
        {
            SurveyCommand = new Command(OnSurveyCommandExecute);
        }

        private async void OnSurveyCommandExecute()
        {
            await DataService.SetSurveyAsRead(Survey);
            await App.Navigation.PopModalAsync();
            var user = Static.CurrentUser;
            // Each value is escaped so that characters such as & or spaces in a name keep the
            // query string intact.
            string content = "email=" + Static.EscapeQueryValue(user.Email) + "&phone=" + Static.EscapeQueryValue(user.MobilePhone) + "&name=" + Static.EscapeQueryValue(user.FullName);

            // Users with a UserKey get the angajat survey, and all others get the client one.
            if (user.UserKey != null)
            {
                content = "https://interactive.salons.example/sondaj/angajat?" + content;
            }
            else
                content = "https://interactive.salons.example/sondaj/client?" + content;

            await Static.NavigationService.NavigateToUrl(content, null);
        }
    }
}

/*
 * Drives a gift flow. Two visibility flags switch between a start layout and a contact layout. A
 * contact is picked in a modal popup after a contacts permission check. The current user's details
 * and the chosen contact are then sent as query values to an external gift page, opened after the
 * current page is popped. A separate command opens a fixed video link.
 */
using System.Collections.Concurrent;
using System.Threading.Tasks;
using System.Windows.Input;
using Brimelio.MobileApp.Beauty.Models;
using Brimelio.MobileApp.Beauty.Views;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace Brimelio.MobileApp.Beauty.ViewModels
{
    public class GiftViewModel : BaseViewModel
    {
        private bool startLayoutIsVisible;
        private bool contactLayoutIsVisible;
        private PhoneContact selectedContact;
       
        public bool StartLayoutIsVisible
        {
            get
            {
                return startLayoutIsVisible;
            }

            set
            {
                if (startLayoutIsVisible == value)
                {
                    return;
                }

                startLayoutIsVisible = value;

                NotifyPropertyChanged("StartLayoutIsVisible");
            }
        }
        public bool ContactLayoutIsVisible
        {
            get
            {
                return contactLayoutIsVisible;
            }

            set
            {
                if (contactLayoutIsVisible == value)
                {
                    return;
                }

                contactLayoutIsVisible = value;

                NotifyPropertyChanged("ContactLayoutIsVisible");
            }
        }

        public PhoneContact SelectedContact
        {
            get
            {
                return selectedContact;
            }

            set
            {
                if (selectedContact == value)
                {
                    return;
                }

                selectedContact = value;

                NotifyPropertyChanged("SelectedContact");
            }
        }


        public ICommand MoveNextCommand { get; private set; }
        public ICommand MovePrevCommand { get; private set; }
        public ICommand ViewAgenda { get; private set; }
        public ICommand ShowInfoCommand { get; private set; }
       

        public GiftViewModel()
        {
            StartLayoutIsVisible = true;
            ContactLayoutIsVisible = false;
            // The field is assigned directly, bypassing the setter, so no change notification is
            // raised. This leaves an empty, non-null contact.
            selectedContact = new PhoneContact();
        }

        public override void InitializeCommands()
        {
            // The async methods are wrapped in lambdas so that Command can run them.
            MoveNextCommand = new Command(async () => await OnMoveNextCommandExecute());
            MovePrevCommand = new Command(OnMovePrevCommandExecute);
            ViewAgenda = new Command(async () => await OnViewAgendaCommandExecute());
            ShowInfoCommand = new Command(OnShowInfoCommandExecute);
           
        }

        private async Task OnMoveNextCommandExecute()
        {
            // Does nothing unless a contact with a non-empty phone number is selected.
            if (SelectedContact != null && !string.IsNullOrEmpty(SelectedContact.PhoneNumber))
            {
                // Mutates the selected contact itself. For example, "0722 123 456" becomes
                // "0722123456".
                SelectedContact.PhoneNumber = SelectedContact.PhoneNumber.Replace(" ", "");

                // Each value goes through Static.EscapeQueryValue. The user's values come from
                // Static.CurrentUser, and the contact's from the backing field.
                var client_url = $"email={Static.EscapeQueryValue(Static.CurrentUser.Email)}&phone={Static.EscapeQueryValue(Static.CurrentUser.MobilePhone)}&name={Static.EscapeQueryValue(Static.CurrentUser.FullName)}&contact-name={Static.EscapeQueryValue(selectedContact.Name)}&contact-phone={Static.EscapeQueryValue(selectedContact.PhoneNumber)}";
                // The current page is popped before the gift URL is opened.
                await App.Navigation.PopAsync();
                await Static.NavigationService.NavigateToUrl("https://interactive.giftshop.example/cadou-app?" + client_url);
            }
        }

        private void OnMovePrevCommandExecute()
        {
            StartLayoutIsVisible = true;
            ContactLayoutIsVisible = false;
        }
        private async Task OnViewAgendaCommandExecute()
        {
            // Stops if the contacts permission is not granted.
            var permissionGranted = await Static.NavigateToSinglePermissions(RequiredPermissionsType.Contact, true);
            if (!permissionGranted)
                return;

            var contactListView = new ContactListView();
            var modal = new ModalPopupPage();
            modal.OkContent = "OK";
            // Copies the list's selection, closes the popup, then continues exactly as
            // MoveNextCommand does.
            modal.OnOk = async () =>
             {
                 SelectedContact = contactListView.ViewModel.SelectedContact;
                 modal.Close();

                 await OnMoveNextCommandExecute();
             };
            modal.OnCancel = () =>
             {
                 modal.Close();
             };
            // Returns true only once the list's view model has a selected contact.
            modal.OnValidate = () =>
            {
                return contactListView.ViewModel.SelectedContact != null;
            };
            modal.SetContent(contactListView);
            modal.Show();
        }

        private async void OnShowInfoCommandExecute()
        {
            await Static.NavigationService.NavigateToUrl("https://www.youtube.com/embed/6VaoPMU07po");
        }
    }
}

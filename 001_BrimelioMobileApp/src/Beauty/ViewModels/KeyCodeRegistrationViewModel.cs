/*
 * Drives both steps of signing in to an existing account. The send-code command checks the phone
 * number and the ten-minute limit through Static.AllowSmsRequest, then asks DataService to send
 * the code. The validate command looks up the account by the typed code, stores its keys in
 * LocalApplicationSettings and loads it with Static.SetAccount. Each step reports problems through
 * its own message property, and every message change also announces the matching visibility flag.
 * Either step moves the page on by calling IsValidated(true), and each server call is wrapped in
 * IsLoadingAction(true) and IsLoadingAction(false).
 */
using System;
using System.Windows.Input;
using Brimelio.MobileApp.Beauty.Models;
using Brimelio.MobileApp.Beauty.Services;
using Brimelio.MobileApp.Shared.Models;
using Xamarin.Forms;

namespace Brimelio.MobileApp.Beauty.ViewModels
{
    /// <summary>
    /// Sign-in of an existing account, shared by its two steps: the phone number that the code is
    /// sent to by SMS, and the code that loads the account.
    /// </summary>
    public class KeyCodeRegistrationViewModel : BaseViewModel
    {
        /// <summary>
        /// Holds the code as typed; it is trimmed only when it is used.
        /// </summary>
        private string uniqueCode;
        private string messageCode;
        private string telephoneNumber;
        private string messageNumber;
        private bool sendSmsIsEnabled;

        public ICommand ValidateKeyCodeCommand { get; private set; }
        public ICommand SendCodeAsSmsCommand { get; private set; }

        /// <summary>
        /// Called with true once the step is done: the code was sent, or the account was loaded.
        /// </summary>
        public Action<bool> IsValidated { get; set; }

        public string UniqueCode
        {
            get
            {
                return uniqueCode;
            }

            set
            {
                if (uniqueCode == value)
                {
                    return;
                }

                uniqueCode = value;

                NotifyPropertyChanged("UniqueCode");
            }
        }

        public string MessageCode
        {
            get
            {
                return messageCode;
            }

            set
            {
                if (messageCode == value)
                {
                    return;
                }

                messageCode = value;

                NotifyPropertyChanged("MessageCode");
                // IsMessageCodeVisible is derived from messageCode, so it must be announced with
                // every change. A null or empty message hides it.
                NotifyPropertyChanged("IsMessageCodeVisible");
            }
        }

        public bool IsMessageCodeVisible => !string.IsNullOrEmpty(messageCode);

        public string TelephoneNumber
        {
            get
            {
                return telephoneNumber;
            }

            set
            {
                if (telephoneNumber == value)
                {
                    return;
                }

                telephoneNumber = value;

                NotifyPropertyChanged("TelephoneNumber");
                // Each edit checks the number again by wrapping it in a ContactDto and calling
                // ValidateMobilePhone. The send command trusts this flag and does not check the
                // number itself. Any spaces typed are removed only when the code is sent.
                SendSmsIsEnabled = new ContactDto { MobilePhone = telephoneNumber }.ValidateMobilePhone();
            }
        }

        public bool SendSmsIsEnabled
        {
            get
            {
                return sendSmsIsEnabled;
            }

            set
            {
                if (sendSmsIsEnabled == value)
                {
                    return;
                }

                sendSmsIsEnabled = value;

                NotifyPropertyChanged("SendSmsIsEnabled");
            }
        }

        public string MessageNumber
        {
            get
            {
                return messageNumber;
            }

            set
            {
                if (messageNumber == value)
                {
                    return;
                }

                messageNumber = value;

                NotifyPropertyChanged("MessageNumber");
                // IsMessageNumberVisible is derived from messageNumber, so it is announced
                // together with it.
                NotifyPropertyChanged("IsMessageNumberVisible");
            }
        }

        public bool IsMessageNumberVisible => !string.IsNullOrEmpty(messageNumber);

        public override void InitializeCommands()
        {
            // These Command instances have no CanExecute and so are always enabled; each handler
            // checks IsBusy and its own input instead.
            ValidateKeyCodeCommand = new Command(OnValidateKeyCodeCommandExecute);
            SendCodeAsSmsCommand = new Command(OnSendCodeAsSmsCommandExecute);
        }

        /// <summary>
        /// Loads the account of the code, keeps its key code and contact key and makes it the
        /// current user.
        /// </summary>
        private async void OnValidateKeyCodeCommandExecute()
        {
            if (IsBusy)
            {
                return;
            }

            // An empty code shows a message and makes no server call.
            if (string.IsNullOrEmpty(UniqueCode))
            {
                MessageCode = "Completeaza codul primit prin SMS.";
                return;
            }

            // The finally block below switches the loading state off on every path, including the
            // early return for an unknown code.
            IsLoadingAction(true);
            try
            {
                // The same trimmed code is the one stored as KeyCode once the account is found.
                var account = await DataService.GetApplicationUserAsync(UniqueCode.Trim());
                if (account == null)
                {
                    MessageCode = "Codul introdus nu este valid.";
                    return;
                }

                // Clearing the message also hides it, through IsMessageCodeVisible.
                MessageCode = null;
                LocalApplicationSettings.Instance.KeyCode = UniqueCode.Trim();
                LocalApplicationSettings.Instance.ContactKey = account.PublicKey.ToString();
                // Saving persists the key code, so on a later start MainPageViewModel.RefreshData
                // finds KeyCode set and calls SetAccount again.
                LocalApplicationSettings.Instance.Save();
                // This is awaited before IsValidated, so the account has finished loading by the
                // time the page moves on.
                await Static.SetAccount();
                IsValidated?.Invoke(true);
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.ToString());
                // Any exception, network errors included, shows the same message as a code that
                // matches no account.
                MessageCode = "Codul introdus nu este valid.";
            }
            finally
            {
                IsLoadingAction(false);
            }
        }

        /// <summary>
        /// Asks the server to send the code to the number, at most once in ten minutes, then leads on
        /// to the code step.
        /// </summary>
        private async void OnSendCodeAsSmsCommandExecute()
        {
            if (IsBusy)
            {
                return;
            }

            // The flag comes from the TelephoneNumber setter, so an invalid number never reaches
            // the server.
            if (!SendSmsIsEnabled)
            {
                MessageNumber = "Numar de telefon invalid.";
                return;
            }

            // A code was sent in the last 10 minutes: no new one is sent, the code step takes the
            // one in hand.
            if (!Static.AllowSmsRequest(false))
            {
                // No new SMS is sent. The message is cleared and the page goes to the code step as
                // if a code had just been sent.
                MessageNumber = null;
                IsValidated?.Invoke(true);
                return;
            }

            IsLoadingAction(true);
            try
            {
                // Spaces are removed before sending, and the server's answer is cast to
                // SendCodeSMSResponse.
                var response = (Shared.Helpers.Static.SendCodeSMSResponse)await DataService.SendCodeSMS(TelephoneNumber.Replace(" ", ""));
                switch (response)
                {
                    case Shared.Helpers.Static.SendCodeSMSResponse.SmsSended:
                        MessageNumber = null;
                        // AllowSmsRequest is called with true only here, after a send succeeded.
                        // An unknown number or a failed send does not make this call.
                        Static.AllowSmsRequest(true);
                        IsValidated?.Invoke(true);
                        break;
                    case Shared.Helpers.Static.SendCodeSMSResponse.NumberNotExist:
                        // The server knows no account for this number, so the user stays on this
                        // step and is pointed to creating an account.
                        MessageNumber = "Numarul de telefon nu are cont. Creeaza-ti un cont cu \"Vreau cont\".";
                        break;
                    default:
                        // Any other response shows a general message asking the user to try again.
                        MessageNumber = "Codul nu a putut fi trimis. Incearca din nou.";
                        break;
                }
            }
            finally
            {
                IsLoadingAction(false);
            }
        }
    }
}

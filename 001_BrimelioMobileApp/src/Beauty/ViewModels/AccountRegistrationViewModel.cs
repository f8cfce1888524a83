/*
 * Collects a new account's details into a ContactDto, checks them, and posts them through
 * DataService.AccountRegistrationPost. The RegistrationCommand runs the checks, then asks
 * Static.AllowSmsRequest(false) whether submitting may go ahead, and branches on the server's
 * response. Only the AlreadyFound and Ok responses call Static.AllowSmsRequest(true), disable
 * submit and invoke OnSuccess. The gender command toggles IsMale and IsFemale, whose setters keep
 * the two flags opposite and write the chosen value into NewAccount.Gender.
 */
using System;
using System.Windows.Input;
using Brimelio.MobileApp.Beauty.Services;
using Brimelio.MobileApp.Beauty.Views;
using Brimelio.MobileApp.Shared.Helpers;
using Brimelio.MobileApp.Shared.Models;
using Xamarin.Forms;

namespace Brimelio.MobileApp.Beauty.ViewModels
{
    public class AccountRegistrationViewModel : BaseViewModel
    {
        private bool submitIsEnabled;
        /// <summary>
        /// Null means no gender has been chosen yet. Once either flag is set, the setters keep the
        /// two flags opposite.
        /// </summary>
        private bool? isMale;
        private bool? isFemale;


        public ICommand RegistrationCommand { get; private set; }
        public ICommand ChangeGenderCommand { get; private set; }


        public ContactDto NewAccount { get; set; }
        /// <summary>
        /// Called after the Ok or AlreadyFound response, once loading and busy have been cleared.
        /// </summary>
        public Action OnSuccess { get; set; }

        public bool SubmitIsEnabled
        {
            get
            {
                return submitIsEnabled;
            }

            set
            {
                if (submitIsEnabled == value)
                {
                    return;
                }

                submitIsEnabled = value;

                NotifyPropertyChanged("SubmitIsEnabled");
            }
        }
        public bool? IsMale
        {
            get
            {
                return isMale;
            }

            set
            {
                if (isMale == value)
                {
                    return;
                }

                isMale = value;

                // Setting a value writes Gender and sets IsFemale to the opposite. The IsFemale
                // setter then sets IsMale back, and the equality check above stops the recursion.
                // For example, IsMale = true gives Gender Male and IsFemale false, and the nested
                // IsMale = true returns at once. Setting null changes neither Gender nor IsFemale.
                if (IsMale.HasValue)
                {
                    NewAccount.Gender = (short)(isMale.Value ? Shared.Helpers.Static.GenderType.Male : Shared.Helpers.Static.GenderType.Female);
                    IsFemale = !isMale;
                }

                NotifyPropertyChanged("IsMale");
            }
        }

        public bool? IsFemale
        {
            get
            {
                return isFemale;
            }

            set
            {
                if (isFemale == value)
                {
                    return;
                }

                isFemale = value;

                // Mirrors the IsMale setter. Because of that, NewAccount must be non-null before
                // either flag is assigned a value.
                if (isFemale.HasValue)
                {
                    NewAccount.Gender = (short)(isFemale.Value ? Shared.Helpers.Static.GenderType.Female : Shared.Helpers.Static.GenderType.Male);
                    IsMale = !isFemale;
                }

                NotifyPropertyChanged("IsFemale");
            }
        }


        public AccountRegistrationViewModel()
        {
            // The initial enabled state of submit comes from the same check that
            // OnRegistrationCommandExecute repeats before posting.
            SubmitIsEnabled = Static.AllowSmsRequest(false);
            NewAccount = new ContactDto();
        }

        public override void InitializeCommands()
        {
            RegistrationCommand = new Command(OnRegistrationCommandExecute);
            ChangeGenderCommand = new Command(OnChangeGenderCommandExecute);

            base.InitializeCommands();
        }

        /// <summary>
        /// The checks run in order, and only the first failing one shows its message and returns
        /// false. ShowAsync is not awaited, so validation returns before the message box is
        /// dismissed.
        /// </summary>
        private bool Validate()
        {
            if (string.IsNullOrEmpty(NewAccount.FirstName))
            {
                MessageBox.Instance.ShowAsync("Completeaza prenumele.");
                return false;
            }

            if (string.IsNullOrEmpty(NewAccount.LastName))
            {
                MessageBox.Instance.ShowAsync("Completeaza numele.");
                return false;
            }

            if (string.IsNullOrEmpty(NewAccount.MobilePhone))
            {
                MessageBox.Instance.ShowAsync("Completeaza numarul de telefon.");
                return false;
            }
            if (string.IsNullOrEmpty(NewAccount.Email))
            {
                MessageBox.Instance.ShowAsync("Completeaza e-mail-ul.");
                return false;
            }
            else if (!string.IsNullOrEmpty(NewAccount.Email) && !NewAccount.ValidateEmail())
            {
                MessageBox.Instance.ShowAsync("E-mail invalid.");
                return false;
            }
            else if (!NewAccount.ValidateMobilePhone())
            {
                MessageBox.Instance.ShowAsync("Numar de telefon invalid.");
                return false;
            }

            // A birth date equal to today counts as missing, the same as no date.
            if (!NewAccount.BirthDate.HasValue || (NewAccount.BirthDate.HasValue && NewAccount.BirthDate.Value.Date == DateTime.Today.Date))
            {
                MessageBox.Instance.ShowAsync("Completeaza data nasterii.");
                return false;
            }

            if (!NewAccount.Gender.HasValue)
            {
                MessageBox.Instance.ShowAsync("Completeaza sexul.");
                return false;
            }

            return true;
        }

        private async void OnRegistrationCommandExecute()
        {
            // Validate runs before the busy check, so its messages can still appear while a
            // request is in progress.
            if (!Validate() || IsBusy)
            {
                return;
            }

            IsLoadingAction(true);
            IsBusy = true;

            try
            {
                // The SMS check is repeated here. If it refuses, submit is disabled and nothing is
                // posted.
                if (Static.AllowSmsRequest(false))
                {
                    SubmitIsEnabled = true;
                }
                else
                {
                    SubmitIsEnabled = false;
                    IsLoadingAction(false);
                    return;
                }

                var responseType = await DataService.AccountRegistrationPost(NewAccount);

                switch (responseType)
                {
                    // Error and DuplicateEmail only stop the loading indicator. No message is
                    // shown here.
                    case Shared.Helpers.Static.AccountRegistrationResponse.Error:
                        IsLoadingAction(false);
                        break;

                    case Shared.Helpers.Static.AccountRegistrationResponse.DuplicateEmail:
                        IsLoadingAction(false);
                        break;

                    // Same path as Ok but without the confirmation message.
                    case Shared.Helpers.Static.AccountRegistrationResponse.AlreadyFound:
                        Static.AllowSmsRequest(true);
                        SubmitIsEnabled = false;

                        IsLoadingAction(false);
                        IsBusy = false;

                        OnSuccess?.Invoke();
                        break;

                    case Shared.Helpers.Static.AccountRegistrationResponse.Ok:
                        MessageBox.Instance.ShowAsync("Inregistrare efectuata! Codul de activare a fost trimis prin SMS.");

                        Static.AllowSmsRequest(true);
                        SubmitIsEnabled = false;

                        IsLoadingAction(false);
                        IsBusy = false;

                        OnSuccess?.Invoke();
                        break;
                }
            }
            catch (Exception ex)
            {
                // A failed post is only logged to the console and the loading indicator is
                // stopped.
                Console.WriteLine(ex.ToString());
                IsLoadingAction(false);
            }
        }

        /// <summary>
        /// The parameter is compared as a string, "male" or "female". An unset flag counts as
        /// false. For example, with isMale null, tapping male sets IsMale true and IsFemale false,
        /// and tapping male again sets IsMale false, which flips IsFemale to true.
        /// </summary>
        private void OnChangeGenderCommandExecute(object parameter)
        {
            if (parameter == null)
            {
                return;
            }

            if (parameter.ToString() == "male")
            {
                IsMale = !isMale.GetValueOrDefault();
            }
            if (parameter.ToString() == "female")
            {
                IsFemale = !isFemale.GetValueOrDefault();
            }
        }
    }
}

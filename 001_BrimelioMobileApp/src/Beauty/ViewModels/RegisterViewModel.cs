/*
 * Drives the registration screen with three commands. One leads an existing user through the
 * phone-number and code steps, another leads a new user through the account form and code step,
 * and the third shows a help popup. Each step page is opened through the navigation service, and a
 * callback on its view model disposes and pops it before the next step opens.
 */
using Brimelio.MobileApp.Beauty.Models;
using Brimelio.MobileApp.Beauty.Services;
using Brimelio.MobileApp.Beauty.Views;
using System.Windows.Input;
using Xamarin.Forms;

namespace Brimelio.MobileApp.Beauty.ViewModels
{
	public class RegisterViewModel : BaseViewModel
	{
		public ICommand NavigateToExistingLoginCommand { get; private set; }
		public ICommand NavigateToNewLoginCommand { get; private set; }
		public ICommand ShowHelpCommand { get; private set; }

		public RegisterViewModel()
		{
		}

		public override void InitializeCommands()
		{
			NavigateToExistingLoginCommand = new Command(ShowPhoneNumber);
			NavigateToNewLoginCommand = new Command(ShowAccountRegistration);
			ShowHelpCommand = new Command(OnShowHelpCommandExecute);
		}

		/// <summary>
		/// Opens the phone-number step; once the code is sent by SMS it leads on to the code step.
		/// </summary>
		private async void ShowPhoneNumber()
		{
			var view = await Static.NavigationService.NavigateToPhoneNumber();
			if (view == null)
				return;
			// The validation result is ignored here, so any call moves on to the code step.
			view.ViewModel.IsValidated = async (result) =>
			{
				view.Dispose();
				await App.Navigation.PopAsync();
				ShowKeyCodeRegistration();
			};
		}

		/// <summary>
		/// Opens the new account's form; once the account is posted it leads on to the code step.
		/// </summary>
		private async void ShowAccountRegistration()
		{
			var view = await Static.NavigationService.NavigateToAccountRegistration("");
			if (view == null)
				return;
			view.ViewModel.OnSuccess = async () =>
			{
				view.Dispose();
				await App.Navigation.PopAsync();
				ShowKeyCodeRegistration();
			};
		}

		private async void ShowKeyCodeRegistration()
		{
			var view = await Static.NavigationService.NavigateToKeyCodeRegistration();
			view.ViewModel.IsValidated = async (result) =>
			{
				view.Dispose();
				await App.Navigation.PopAsync();

				// When the code is accepted, a second pop removes one more page below the code
				// page.
				if (result)
				{
					await App.Navigation.PopAsync();
				}
			};
		}

		private void OnShowHelpCommandExecute()
		{
			var helpView = new RegisterHelpView();
			var modal = new ModalPopupPage();
			modal.OkContent = "OK";
			// The popup shows only an OK button, which closes it.
			modal.OnOk = () => { modal.Close(); };
			modal.SetContent(helpView);
			modal.CancelIsHidden = true;
			modal.Show();
		}

	}
}

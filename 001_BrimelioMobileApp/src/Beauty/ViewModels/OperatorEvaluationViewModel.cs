/*
 * Runs a step-by-step star rating of the operators a contact was served by, plus one entry for
 * each salon location, and sends all ratings in one post. LoadData first fetches the reason types,
 * then builds one OperatorEvaluation per user evaluation and one per distinct location, and moves
 * EvaluationList to its first entry. Star taps set a rating on the current entry's matching skill.
 * Move-next checks that every skill of the current entry has stars, then advances, or on the last
 * entry saves and invokes OnClose. UserEvaluationReasonList is shared state: it supplies each
 * entry's skills, and its IsSelected flags are cleared on every step.
 */
using Brimelio.MobileApp.Beauty.Models;
using Brimelio.MobileApp.Beauty.Services;
using Brimelio.MobileApp.Beauty.ViewModels.Items;
using Brimelio.MobileApp.Beauty.Views;
using Brimelio.MobileApp.Shared.Models;
using Rg.Plugins.Popup.Extensions;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using Xamarin.Forms;

namespace Brimelio.MobileApp.Beauty.ViewModels
{
	public class OperatorEvaluationViewModel : BaseViewModel
	{
		/// <summary>
		/// Called after the last entry has been handed to SaveData, letting the caller close the
		/// view.
		/// </summary>
		public Action OnClose { get; set; }

		public ICommand StarTapCommand { get; private set; }

		public ICommand MoveNextCommand { get; private set; }

		public ICommand ImageTapCommand { get; private set; }

		public UserEvaluationReasonTypeDto[] UserEvaluationReasonList { get; private set; }

		public OperatorEvaluationList EvaluationList { get; set; }

		public OperatorEvaluationViewModel()
		{
			EvaluationList = new OperatorEvaluationList();
		}

		public override void InitializeCommands()
		{
			StarTapCommand = new Command(OnStarTapCommandExecute);
			MoveNextCommand = new Command(OnMoveNextCommandExecute);
			ImageTapCommand = new Command(OnImageTapCommandExecute);
		}

		/// <summary>
		/// The parameter is "skillId;stars", so "3;4" gives the skill whose UserEvaluationTypeID is
		/// 3 four stars. A zero star value, no current entry or an unknown skill ID changes
		/// nothing.
		/// </summary>
		private void OnStarTapCommandExecute(object parameter)
		{
			var argument = parameter.ToString().Split(';');
			short skillId = short.Parse(argument[0]);
			short evaluationStar = short.Parse(argument[1]);

			if (EvaluationList.CurrentItem == null || evaluationStar == 0)
				return;

			var item = EvaluationList.CurrentItem.SkillList.FirstOrDefault(x => x.UserEvaluationTypeID == skillId);
			if (item != null)
				item.CurrentEvaluation = evaluationStar;
		}

		private void OnMoveNextCommandExecute(object parameter)
		{
			// The IsBusy check stops a second tap from running while a step is in progress, and
			// Validate blocks advancing past unrated skills.
			if (IsBusy || !Validate()) return;

			IsBusy = true;
			try
			{
				if (EvaluationList.CurrentItem.IsLast)
				{
					// SaveData is async void and returns at its first await, so OnClose may run
					// while the post is still in progress.
					SaveData();
					IsBusy = false;
					OnClose?.Invoke();
					return;
				}

				EvaluationList.MoveNext();

				// Clears the reason selections so the next entry starts with none selected.
				foreach (var reason in UserEvaluationReasonList)
					reason.IsSelected = false;
			}
			catch (Exception ex)
			{
				Console.WriteLine(ex.ToString());
			}
			finally
			{
				IsBusy = false;
			}
		}

		private void OnImageTapCommandExecute()
		{
			if (EvaluationList.CurrentItem == null || EvaluationList.CurrentItem.OperatorPicture == null)
				return;

			ImageView imageView = new ImageView(EvaluationList.CurrentItem.OperatorPicture);
			// Opens the current entry's picture in a modal page, which is not awaited.
			Application.Current.MainPage.Navigation.PushModalAsync(imageView);
		}

		public async Task LoadData(UserEvaluationDto[] userEvaluationList)
		{
			// The reason types must load before the entries are built, because AddSkills takes its
			// skills from this list.
			UserEvaluationReasonList = await DataService.GetUserEvaluationReasonType();
			NotifyPropertyChanged(nameof(UserEvaluationReasonList));

			//Transform the user evaluation in list of operator evaluation
			var locationEvaluationList = new List<LocationEvaluation>();
			foreach (var item in userEvaluationList)
			{
				var operatorEvaluation = new OperatorEvaluation
				{
					ID = 0,
					OperatorPicture = item.UserPicture == null ? ImageSource.FromFile("user.png") : ImageSource.FromStream(() => new MemoryStream(item.UserPicture)),
					OperatorName = item.UserName,
					OperatorWorkFunction = item.UserWorkFunctionName,
					TransactionDate = item.TransactionDate,
					LocationBaseKey = item.LocationBaseKey,
					OperatorKey = item.UserBaseKey,
					RoleType = Shared.Helpers.Static.UserEvaluationRoleType.User
				};
				operatorEvaluation.AddSkills(UserEvaluationReasonList);
				// Locations are de-duplicated by key, and each keeps the name and date of its
				// first evaluation. Three evaluations at two locations give five entries in all.
				if (!locationEvaluationList.Any(x => x.LocationKey == item.LocationBaseKey))
					locationEvaluationList.Add(new LocationEvaluation
					{
						LocationKey = item.LocationBaseKey,
						LocationName = item.LocationName,
						TransactionDate = item.TransactionDate
					});

				EvaluationList.Items.Add(operatorEvaluation);
			}

			//Add for each location an Operator Evaluation
			foreach (var locationEvaluation in locationEvaluationList)
			{
				// Location entries come after all operator entries and are rated under the
				// SysAdminKey as operator with the Administration role.
				var operatorEvaluation = new OperatorEvaluation
				{
					ID = 0,
					OperatorPicture = ImageSource.FromFile("location.png"),
					OperatorName = "Salon " + locationEvaluation.LocationName,
					OperatorWorkFunction = "",
					TransactionDate = locationEvaluation.TransactionDate,
					LocationBaseKey = locationEvaluation.LocationKey,
					OperatorKey = Guid.Parse(Shared.Helpers.Static.SysAdminKey),
					RoleType = Shared.Helpers.Static.UserEvaluationRoleType.Administration
				};
				operatorEvaluation.AddSkills(UserEvaluationReasonList);
				
				EvaluationList.Items.Add(operatorEvaluation);
			}

			NotifyPropertyChanged(nameof(EvaluationList));
			// Advancing once after filling gives a current entry, which the tap handlers need:
			// they do nothing while CurrentItem is null.
			EvaluationList.MoveNext();
		}

		/// <summary>
		/// Builds one post with one extension per entry and one skill record per skill carrying its
		/// stars. A failed post is only written to the console, and the loading indicator is
		/// cleared in every case.
		/// </summary>
		public async void SaveData()
		{
			base.IsLoadingAction(true);

			var userEvaluationNew = new UserEvaluationBasePostDto();
			userEvaluationNew.ContactBaseKey = Guid.Parse(LocalApplicationSettings.Instance.ContactKey);
			userEvaluationNew.Message = EvaluationList.Message;

			foreach (var operatorEvaluation in EvaluationList.Items)
			{
				var evaluation = new UserEvaluationExtensionPostDto
				{
					LocationBaseKey = operatorEvaluation.LocationBaseKey,
					TransactionDate = operatorEvaluation.TransactionDate,
					UserBaseKey = operatorEvaluation.OperatorKey,
				};

				foreach (var skillEvaluation in operatorEvaluation.SkillList)
				{
					evaluation.UserEvaluationSkillPostDtos.Add(new UserEvaluationSkillPostDto
					{
						UserEvaluationTypeID = skillEvaluation.UserEvaluationTypeID,
						Stars = skillEvaluation.CurrentEvaluation
					});
				}

				userEvaluationNew.UserEvaluationExtensionPostDtos.Add(evaluation);
			}

			try
			{
				await DataService.UserEvaluationPost(userEvaluationNew);
			}
			catch (Exception exception)
			{
				Console.Write(exception.ToString());
			}
			finally
			{
				base.IsLoadingAction(false);
			}
		}

		/// <summary>
		/// Only the current entry is checked, and zero stars counts as unrated. The message box is
		/// not awaited, so false is returned at once.
		/// </summary>
		public bool Validate()
		{
			var messageBox = new Views.MessageBox();
			if (EvaluationList.CurrentItem.SkillList.Any(x => x.CurrentEvaluation == 0))
			{
                messageBox.ShowAsyncTask("Va rugam sa atribuiti un numar de stele pentru fiecare aptitudine.").ConfigureAwait(true);
				return false;
			}

			return true;
		}
	}
}

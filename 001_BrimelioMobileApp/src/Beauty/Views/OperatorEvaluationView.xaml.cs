/*
 * Shows an operator evaluation screen in which the skills of the current evaluation step appear as
 * rows of star ratings. The constructor sends the view model's close action to the parent page and
 * listens for the evaluation list's current item to change. On each change that is not the last
 * item, the old rows lose their star bindings, the panel is emptied, and one row is built for each
 * skill whose role type matches the current item. A tap on the next panel runs the view model's
 * move-next command, and Dispose removes that gesture and disposes the view model.
 */
using Brimelio.MobileApp.Beauty.ViewModels;
using Brimelio.MobileApp.Beauty.ViewModels.Items;
using System;
using Brimelio.MobileApp.Shared.Models;
using System.Linq;
using Brimelio.MobileApp.Beauty.Converters;
using Brimelio.MobileApp.Shared.Helpers;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Brimelio.MobileApp.Beauty.Models;
using Brimelio.MobileApp.Beauty.Controls;

namespace Brimelio.MobileApp.Beauty.Views
{
    using Interfaces;

    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class OperatorEvaluationView : OperatorEvaluationBaseView, IContentPage
    {
        public BaseViewModel BaseViewModel => ViewModel;

        public OperatorEvaluationView()
        {
            InitializeComponent();
        }

        /// <summary>
        /// ParentUI is assigned before anything uses it, and Init runs after InitializeComponent
        /// because stkNext exists only from then on.
        /// </summary>
        public OperatorEvaluationView(BasePage parentUI, UserEvaluationDto[] userEvaluationList)
        {
            try
            {
                InitializeComponent();
            }
            catch (Exception ex)
            {
                // The failure is written to the console and rethrown, so the caller still gets the
                // exception with its original stack.
                System.Console.WriteLine(ex.ToString());
                throw;
            }

            ParentUI = parentUI;
            Init();
            ParentUI.DisabledBackButton = true;

            ViewModel.OnClose = () => ParentUI.OnReturnAction();

            // This subscription is what rebuilds the skill rows; the handler ignores every
            // property except CurrentItem.
            ViewModel.EvaluationList.PropertyChanged += EvaluationList_PropertyChanged;
        }

        private void EvaluationList_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            // When the new current item is the last one, the rows already shown stay as they are.
            if (e.PropertyName == "CurrentItem" && ViewModel.EvaluationList.CurrentItem.NotIsLast)
            {
                // Bindings are removed before the panel is cleared, so the discarded rows stop
                // following the previous item's star objects.
                foreach (View v in slSkills.Children)
                {
                    if (v is OperatorEvaluationItem)
                        DisposeOperatorEvaluationItem(v as OperatorEvaluationItem);
                }

                slSkills.Children.Clear();

                Shared.Helpers.Static.UserEvaluationRoleType roleType = ViewModel.EvaluationList.CurrentItem.RoleType;
                SkillEvaluation[] skillList = ViewModel.EvaluationList.CurrentItem.SkillList;

                // For example, if the current item's role type matches three of five skills, three
                // rows are added in the order of skillList.
                skillList.Where(x => x.RoleType == roleType)
                    .ToList()
                    .ForEach(skill =>
                    {
                        slSkills.Children.Add(CreateOperatorEvaluationItem(skill));
                    });

                // Scrolls the parent back to the top so the new skill rows start in view.
                ParentUI.ScrollUp();
            }
        }

        private void DisposeOperatorEvaluationItem(OperatorEvaluationItem item)
        {
            if (item == null)
                return;

            item.RemoveBinding(OperatorEvaluationItem.Star1SourceProperty);
            item.RemoveBinding(OperatorEvaluationItem.Star2SourceProperty);
            item.RemoveBinding(OperatorEvaluationItem.Star3SourceProperty);
            item.RemoveBinding(OperatorEvaluationItem.Star4SourceProperty);
            item.RemoveBinding(OperatorEvaluationItem.Star5SourceProperty);
        }

        /// <summary>
        /// StarList needs at least five entries, and indexes 0 to 4 map to stars 1 to 5. Each
        /// binding follows that star's ImageSource, so a star's image changes on screen when the
        /// view model changes it.
        /// </summary>
        private OperatorEvaluationItem CreateOperatorEvaluationItem(SkillEvaluation skill)
        {
            Binding star1SourceBinding = new Binding("ImageSource") { Source = skill.StarList[0] };
            Binding star2SourceBinding = new Binding("ImageSource") { Source = skill.StarList[1] };
            Binding star3SourceBinding = new Binding("ImageSource") { Source = skill.StarList[2] };
            Binding star4SourceBinding = new Binding("ImageSource") { Source = skill.StarList[3] };
            Binding star5SourceBinding = new Binding("ImageSource") { Source = skill.StarList[4] };

            OperatorEvaluationItem item = new OperatorEvaluationItem() { Title = skill.Title };
            item.SetBinding(OperatorEvaluationItem.Star1SourceProperty, star1SourceBinding);
            item.SetBinding(OperatorEvaluationItem.Star2SourceProperty, star2SourceBinding);
            item.SetBinding(OperatorEvaluationItem.Star3SourceProperty, star3SourceBinding);
            item.SetBinding(OperatorEvaluationItem.Star4SourceProperty, star4SourceBinding);
            item.SetBinding(OperatorEvaluationItem.Star5SourceProperty, star5SourceBinding);

            item.SkillId = skill.UserEvaluationTypeID;

            return item;
        }

        private void Init()
        {
            // Clearing first keeps repeated Init calls from stacking recognizers, which would make
            // a single tap run the command more than once.
            stkNext.GestureRecognizers.Clear();
            stkNext.GestureRecognizers.Add(new TapGestureRecognizer()
            {
                Command = ViewModel.MoveNextCommand,
                CommandParameter = null,
                NumberOfTapsRequired = 1
            });
        }

        public override void Dispose()
        {
            // The gesture is cleared before the view model is disposed, so the panel no longer
            // holds its command.
            stkNext.GestureRecognizers.Clear();

            if (ViewModel != null)
            {
                ViewModel.Dispose();
            }

            base.Dispose();
        }

        public void OnViewReturn()
        {
            // Going back navigates to the main screen and passes this view's content type.
            Static.NavigationService.NavigateToMain(BasePage.ContentType.OperatorEvaluationView);
        }

        public void OnViewOk()
        {

        }
    }
}

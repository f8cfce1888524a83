/*
 * Hosts one content view at a time in a page that hides the navigation bar and binds to its own
 * BasePageViewModel. SetContent first clears any previous action bar. It then places the view in
 * either the scrolling root or the fixed root and optionally adds an action bar whose OK and back
 * callbacks lead to OnOkAction and OnReturnAction. When the view implements IContentPage,
 * SetContent also routes that view model's loading changes into the page's view model. The
 * hardware back button and the action bar's back both go through OnReturnAction, and Dispose
 * releases the hosted view.
 */
using Brimelio.MobileApp.Beauty.Interfaces;
using Brimelio.MobileApp.Beauty.ViewModels;
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Brimelio.MobileApp.Beauty.Views
{
    public partial class BasePage : ContentPage, IDisposable
    {
        /// <summary>
        /// Holds the view from the latest SetContent call; the OK, return and Dispose paths act on
        /// it, and Dispose sets it back to null.
        /// </summary>
        private ContentView content;

        private BasePageViewModel viewModel = null;

        public BasePage(bool withBackground = false)
        {
            InitializeComponent();

            // The bar is hidden here and again in OnAppearing.
            NavigationPage.SetHasNavigationBar(this, false);

            viewModel = new BasePageViewModel();
            this.BindingContext = viewModel;
        }

        public ActionBarOKBack ActionBarOKBack { get; private set; }

        public enum ActionBarType
        {
            None,
            ActionBarOKBack,
            ActionBarBack,
            ActionBarOKBackSaveText
        }

        public bool DisabledBackButton { get; set; }

        public enum ContentType
        {
            MyAccountView,
            CreationsView,
            ImageViewer,
            RegisterView,
            ContactView,
            NewsView,
            TransactionView,
            KeyCodeRegistration,
            TransactionDetailView,
            SocialMediaView,
            OperatorEvaluationView,
            QRCodeView,
            USAPromotionView,
            LegalView,
            AccountRegistrationView,
            SurveyView,
            PhoneNumber,
            GiftView,
            Permissions,
            WebNavigatorPage,
        }

        /// <summary>
        /// Set at the end of SetContent and passed to NavigateToMain when the hosted view does not
        /// handle the return itself.
        /// </summary>
        public ContentType CurrentContentType { get; private set; }

        public void SetContent(ContentView view, ContentType contentType, ActionBarType actionBarType, bool withScrollView = true)
        {
            // Clears the bar from any earlier SetContent call so only the bar chosen below shows;
            // with ActionBarType.None it stays hidden.
            ActionBarView.Children.Clear();
            ActionBarView.IsVisible = false;

            view.HorizontalOptions = new LayoutOptions(LayoutAlignment.Fill, true);
            view.VerticalOptions = new LayoutOptions(LayoutAlignment.Fill, true);

            switch (actionBarType)
            {
                case ActionBarType.ActionBarBack:
                    SetActionBar(false);
                    break;
                case ActionBarType.ActionBarOKBack:
                    SetActionBar(true);
                    break;
                // Builds the same bar, with an OK button, as ActionBarOKBack does.
                case ActionBarType.ActionBarOKBackSaveText:
                    SetActionBar(true);
                    break;
            }

            content = view;
            // With scrolling, the view goes into RootView1 inside scrRootView; without it,
            // RootView1 is hidden and RootView2 holds the view.
            if (withScrollView)
            {
                RootView1.Children.Clear();
                RootView1.Children.Add(view);
                scrRootView.IsClippedToBounds = false;
                RootView1.IsClippedToBounds = false;
            }
            else
            {
                RootView1.IsVisible = false;
                RootView2.IsVisible = true;
                RootView2.Children.Clear();
                RootView2.Children.Add(view);
            }

            this.mainGrid.IsClippedToBounds = true;
            this.mainGrid.ForceLayout();

            if (content is IContentPage iContent && iContent.BaseViewModel != null)
            {
                // Each loading change from the content's view model sets both the page's IsLoading
                // and the content view model's IsBusy to the same value.
                iContent.BaseViewModel.IsLoadingAction = (obj) =>
                {
                    viewModel.IsLoading = obj;
                    if (iContent != null && iContent.BaseViewModel != null)
                    {
                        iContent.BaseViewModel.IsBusy = obj;
                    }
                };
            }
            CurrentContentType = contentType;
        }

        public void OnReturnAction()
        {
            // Content that implements IContentPage decides what going back means; any other
            // content falls back to the main screen for CurrentContentType.
            if (content is IContentPage contentPage)
            {
                contentPage.OnViewReturn();
            }
            else
            {
                Static.NavigationService.NavigateToMain(CurrentContentType);
            }
        }

        public void OnOkAction()
        {
            if (content is IContentPage contentPage)
            {
                contentPage.OnViewOk();
            }
        }

        public void Dispose()
        {
            // Clearing the reference makes a second Dispose call do nothing.
            if (content != null)
            {
                if (content is IDisposable dis)
                {
                    dis.Dispose();
                }
                content = null;
            }
        }

        /// <summary>
        /// Only one bar exists at a time because SetContent empties the container first; the
        /// ActionBarOKBack property keeps the latest bar.
        /// </summary>
        private void SetActionBar(bool withOkButton)
        {
            var view = new ActionBarOKBack(withOkButton);
            view.OnOk = () => OnOkAction();
            view.OnReturn = () => OnReturnAction();

            ActionBarView.Children.Add(view);
            ActionBarView.IsVisible = true;

            this.ActionBarOKBack = view;
        }

        protected override bool OnBackButtonPressed()
        {
            if (!this.DisabledBackButton)
            {
                OnReturnAction();
            }

            // Returning true marks the press as handled, so the platform never pops the page
            // itself; when DisabledBackButton is set, the press does nothing at all.
            return true;
        }

        protected override void OnAppearing()
        {
            NavigationPage.SetHasNavigationBar(this, false);
            base.OnAppearing();
        }

        public void InvalidateMeasurement()
        {
            this.ForceLayout();
        }

        public void ScrollUp()
        {
            // Jumps the scroll root to its top without animation.
            this.scrRootView.ScrollToAsync(0, 0, false);
        }
    }
}

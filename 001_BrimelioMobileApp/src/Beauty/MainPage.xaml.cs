/*
 * The app's home page binds to a MainPageViewModel, checks the connection once when built, and on
 * every appearance replays a staggered slide-in of the menu and refreshes the view model's data.
 * Menu taps go through ClickButton, which drops taps while the page is loading or disabled; some
 * handlers log an analytics event first. The back button and the exit button share the same
 * confirmation before the app closes.
 */
using Brimelio.MobileApp.Beauty.Controls;
using Brimelio.MobileApp.Beauty.Helpers;
using Brimelio.MobileApp.Beauty.Models;
using Brimelio.MobileApp.Beauty.ViewModels;
using Brimelio.MobileApp.Beauty.Views;
using System;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Internals;
using Xamarin.Forms.Xaml;

namespace Brimelio.MobileApp.Beauty
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class MainPage : ContentPage
    {
        public MainPageViewModel ViewModel { get; private set; }

        public MainPage()
        {
            ViewModel = new MainPageViewModel();
            InitializeComponent();
            NavigationPage.SetHasNavigationBar(this, false);
            BindingContext = ViewModel;

            // Runs the connection check after construction, with IsLoading set around it; a failed
            // check only shows a notice and does not stop the page.
            Device.BeginInvokeOnMainThread(async () =>
            {
                ViewModel.IsLoading = true;

                bool hasConnection = await ViewModel.CheckConnection();
                if (!hasConnection)
                {
                    var messageBox = new MessageBox();
                    await messageBox.ShowAsync("Conexiunea la internet nu este valida.", "Conexiune", null, "Accepta");
                }

                ViewModel.IsLoading = false;
            });
        }

        /// <summary>
        /// Returning true consumes the back press, so the page stays unless the exit dialog is
        /// confirmed.
        /// </summary>
        protected override bool OnBackButtonPressed()
        {
            OnExit();
            return true;
        }

        public void OnExitClick(object sender, EventArgs e)
        {
            OnExit();
        }

        /// <summary>
        /// Closes the app only when ShowAsync returns true for the "Da" choice.
        /// </summary>
        async void OnExit()
        {
            var messageBox = new MessageBox();
            if (await messageBox.ShowAsync("Doriti sa iesiti din aplicatie?", "Iesire", "Da", "Nu"))
            {
                Static.ApplicationManager.CloseApp();
            }
        }

        /// <summary>
        /// Hides every menu child so the next AnimateMenu has them start invisible.
        /// </summary>
        protected override void OnDisappearing()
        {
            base.OnDisappearing();
            var childs = menuContainer.Children;

            Device.InvokeOnMainThreadAsync(() =>
            {
                foreach (var child in childs)
                    child.Opacity = 0;
            });
        }

        /// <summary>
        /// The refresh runs on the main thread, then IsAuthenticated is re-announced so bindings
        /// reread it after the data changes.
        /// </summary>
        protected override void OnAppearing()
        {
            base.OnAppearing();

            AnimateMenu();
            Device.BeginInvokeOnMainThread(async () =>
            {
                await ViewModel.RefreshData();
                ViewModel.NotifyPropertyChanged(nameof(ViewModel.IsAuthenticated));
            });

            // The flag is set before the check starts and is never reset, so each page instance
            // starts the version check only once, without awaiting it.
            if (!versionChecked)
            {
                versionChecked = true;
                Static.ValidateVersion().ConfigureAwait(false).GetAwaiter();
            }
        }

        bool versionChecked = false;
        /// <summary>
        /// Staggers each child's start across the animation; with 4 children delay is 0.25, so in
        /// 750 ms they start at 0, 187.5, 375 and 562.5 ms. With no children the loop does not run
        /// and the infinite 1.0/0 delay is never used.
        /// </summary>
        void AnimateMenu()
        {
            var size = menuContainer.Measure(svMenu.Width, svMenu.Height);
            var count = menuContainer.Children.Count;
            var delay = (1.0 / count);

            uint duration = 750;
            uint frameInterval = 16;
            var children = menuContainer.Children;
            var i = 0;

            var anim = new Animation();
            foreach (var child in children)
            {
                var start = i * delay;
                // Holds Opacity at 1 from the child's start time, undoing the 0 set in
                // OnDisappearing.
                anim.Add(start, 1, new Animation((x) => child.Opacity = x, 1, 1));
                // Slides the child up from the container's measured height to its place, slowing
                // near the end.
                anim.Add(start, 1, new Animation((x) => child.TranslationY = x, size.Request.Height, 0, Easing.CubicOut));
                i++;
            }

            Device.BeginInvokeOnMainThread(() =>
            {
                anim.Commit(this, "menuAnim", frameInterval, duration);
            });
        }

        async void BtnMenu_Clicked(object sender, EventArgs e)
        {
            if (!ViewModel.IsAuthenticated)
            {
                await ViewModel.HandleAuthentication();
            }
            else
            {
                // The flag is saved before navigating, so the legal page opens only on the first
                // tap after sign-in; later taps set IsPresented on App.RootPage.
                if (LocalApplicationSettings.Instance.IsFirstRun)
                {
                    LocalApplicationSettings.Instance.IsFirstRun = false;
                    LocalApplicationSettings.Instance.Save();

                    await Static.NavigationService.NavigateToLegal();
                }
                else
                {

                    Device.BeginInvokeOnMainThread(() => {
                        App.RootPage.IsPresented = true;
                    });
                }
            }
        }

        /// <summary>
        /// Setting IsEnabled to false blocks repeat taps while the command runs. Execute is called
        /// synchronously, so IsLoading is posted true and then false around it.
        /// </summary>
        private void ClickButton(VisualElement button, System.Windows.Input.ICommand command, object commandParameter = null)
        {
            if (ViewModel.IsLoading || !IsEnabled)
            {
                return;
            }
            IsEnabled = false;
            Device.BeginInvokeOnMainThread(() => {
                ViewModel.IsLoading = true;
            });

            command.Execute(commandParameter);

            Device.BeginInvokeOnMainThread(() => {
                ViewModel.IsLoading = false;
            });

            // Static.EnableView is the only step here that can undo the IsEnabled = false above.
            Static.EnableView(this);
        }

        /// <summary>
        /// Logs the analytics event before the guard in ClickButton, so a tap dropped while loading
        /// is still logged.
        /// </summary>
        void btnSchedule_Pressed(System.Object sender, System.EventArgs e)
        {
            Static.FireBaseLogEvent("programari_click");
            ClickButton(sender as VisualElement, ViewModel.NavigateToScheduleCommand);
        }

        /// <summary>
        /// Skips ClickButton, so this tap works even while the page is loading or disabled.
        /// </summary>
        void btnChat_Pressed(System.Object sender, System.EventArgs e)
        {
            App.NavigateToWhatsApp();
        }

        void btnOffers_Pressed(System.Object sender, System.EventArgs e)
        {
            Static.FireBaseLogEvent("oferte_click");
            ClickButton(sender as VisualElement, ViewModel.NavigateToOffersCommand);
        }
        void btnTips_Pressed(System.Object sender, System.EventArgs e)
        {
            Static.FireBaseLogEvent("ponturi_click");
            ClickButton(sender as VisualElement, ViewModel.NavigateToTipsCommand);
        }

        void btnContact_Pressed(System.Object sender, System.EventArgs e)
        {
            ClickButton(sender as VisualElement, ViewModel.NavigateToContactCommand);
        }

        void btnAccount_Pressed(System.Object sender, System.EventArgs e)
        {
            ClickButton(sender as VisualElement, ViewModel.NavigateToMyAccountCommand);
        }

        void btnShop_Pressed(System.Object sender, System.EventArgs e)
        {
            Static.FireBaseLogEvent("magazin_click");
            ClickButton(sender as VisualElement, ViewModel.NavigateToShopCommand);
        }

        void btnGift_Pressed(System.Object sender, System.EventArgs e)
        {
            ClickButton(sender as VisualElement, ViewModel.NavigateToGiftCommand);
        }
    }
}

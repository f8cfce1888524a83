/*
 * A reusable popup dialog that shows any view in a scrolling area above OK and Cancel buttons,
 * reached through a lazily created shared instance. Callers set the callbacks, title, button text
 * and content, then call Show or ShowAsync, which push the page onto the popup navigation stack on
 * the main thread. OK runs the optional validator before the OK callback, and Cancel either hands
 * off to its callback or closes the page. Close clears the shared instance, so the next Instance
 * access builds a new page with default settings.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Rg.Plugins.Popup.Services;
using Rg.Plugins.Popup.Animations;
using System.Threading.Tasks;

namespace Brimelio.MobileApp.Beauty.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ModalPopupPage : Rg.Plugins.Popup.Pages.PopupPage
    {
        /// <summary>
        /// Backing field for Instance; Close sets it back to null so a closed page is not handed
        /// out again.
        /// </summary>
        static ModalPopupPage instance;
        public bool IsOpen { get; set; }
        public static ModalPopupPage Instance
        {
            get
            {
                if (instance == null)
                {
                    //creates a new instance
                    instance = new ModalPopupPage();
                }
                return instance;
            }
        }

        public Action OnOk { get; set; }

        public Action OnCancel { get; set; }

        public Func<bool> OnValidate { get; set; }

        public Action OnAppearingAction { get; set; }

        /// <summary>
        /// Inverted flag: setting true hides the container that holds the cancel button.
        /// </summary>
        public bool CancelIsHidden
        {
            get
            {
                return !btnCancelContainer.IsVisible;
            }
            set
            {
                btnCancelContainer.IsVisible = !value;
            }
        }

        public bool OkIsHidden
        {
            get
            {
                return !btnOk.IsVisible;
            }
            set
            {
                btnOk.IsVisible = !value;
            }
        }

        public string TitleContent
        {
            get
            {
                return lblTitle.Text;
            }
            set
            {
                // A null or empty title hides the label instead of showing a blank one.
                if (string.IsNullOrEmpty(value))
                    lblTitle.IsVisible = false;
                else
                    lblTitle.IsVisible = true;

                lblTitle.Text = value;
            }
        }

        public bool OkIsClicked { get; set; }

        public string OkContent
        {
            get
            {
                return btnOk.Text;
            }
            set
            {
                btnOk.Text = value;
            }
        }

        public ModalPopupPage()
        {
            InitializeComponent();

            // Background taps do not dismiss the popup, so it only closes through code or the
            // buttons.
            CloseWhenBackgroundIsClicked = false;
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();

            this.OnAppearingAction?.Invoke();
        }

        /// <summary>
        /// Returning true consumes the hardware back press, so the popup stays open.
        /// </summary>
        protected override bool OnBackButtonPressed()
        {
            //prevent back

            return true;
        }

        public void SetContent(View content)
        {
            Grid.SetRow(content, 1);
            content.IsVisible = true;
            this.scvContent.Content = content;
            // A positive WidthRequest such as 300 is copied to the button bar; the default of -1
            // lets the bar fill and expand instead.
            if (content.WidthRequest > 0)
            {
                this.skButtons.WidthRequest = content.WidthRequest;
            }
            else
            {
                this.skButtons.HorizontalOptions = LayoutOptions.FillAndExpand;
            }
            if (content.HeightRequest > 0)
            {
                this.skButtons.HeightRequest = content.HeightRequest;
            }
            else
            {
                this.skButtons.VerticalOptions = LayoutOptions.FillAndExpand;
            }
        }

        public void Show()
        {
            IsOpen = true;
            // The push is dispatched and not awaited, so Show returns before the popup appears.
            Device.BeginInvokeOnMainThread(async () =>
            {
                await PopupNavigation.Instance.PushAsync(this, false);
            });
        }

        public Task ShowAsync()
        {
            // Unlike Show, this lets the caller await the push, and it leaves IsOpen unchanged.
            return Device.InvokeOnMainThreadAsync(() => PopupNavigation.Instance.PushAsync(this, false));
        }

        public void Close()
        {
            this.IsOpen = false;
            instance = null;
            Device.BeginInvokeOnMainThread(async () =>
            {
                // Removal is animated, while both show methods push without animation.
                await PopupNavigation.Instance.RemovePageAsync(this, true);
            });
        }

        void OkClicked(object sender, EventArgs e)
        {
            // With no validator the OK callback always runs; a validator returning false skips it,
            // yet OkIsClicked is still set.
            if (this.OnValidate == null)
            {
                this.OnOk?.Invoke();
            }
            else
            {
                if (this.OnValidate())
                {
                    this.OnOk?.Invoke();
                }
            }
            this.OkIsClicked = true;
        }

        void CancelClicked(object sender, EventArgs e)
        {
            // Without an OnCancel handler the popup closes itself; with one, closing is left to
            // that handler.
            if (this.OnCancel == null)
            {
                this.Close();
            }
            else
            {
                this.OnCancel();
            }
        }
    }
}

/*
 * Side menu page that shows the app version and shows or hides the log-out and delete-account
 * buttons depending on login state. Every menu tap goes through ClickButton, which disables the
 * tapped element, closes the root menu if it is open, starts the linked navigation or account
 * action, and then hands the element to Static.EnableView. The account buttons only change
 * visibility when RootPageIsPresentedChanged runs.
 */
using System;
using System.Threading.Tasks;
using Microsoft.AppCenter.Analytics;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Brimelio.MobileApp.Beauty.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class MasterMainMenu : ContentPage
    {
        public MasterMainMenu()
        {
            InitializeComponent();
            this.lblVersion.Text = $"v {Static.AppShareManager.CurrentVersion()}";
        }

        public void RootPageIsPresentedChanged()
        {
            // A user counts as logged in only when one exists and its PublicKey is not Guid.Empty.
            this.btnLogOut.IsVisible = (Static.CurrentUser != null && Static.CurrentUser.PublicKey != Guid.Empty);
            // Delete account always mirrors log out visibility.
            this.btnDeleteAccount.IsVisible = this.btnLogOut.IsVisible;
        }

        private void ClickButton(VisualElement button, Func<Task> command)
        {
            // Taps on an already disabled element are ignored, so a second tap before re-enabling
            // does nothing.
            if (button.IsEnabled == false) { return; }
            button.IsEnabled = false;
            if (App.RootPage.IsPresented)
            {
                App.RootPage.IsPresented = false;
            }
            // The returned task is not awaited, so EnableView runs as soon as the command hands
            // back its task.
            command();

            Static.EnableView(button);
        }


        /// <summary>
        /// Each handler passes the tapped element and a method group as the command.
        /// </summary>
        private void Blog_Click(object sender, EventArgs e)
        {
            this.ClickButton(sender as VisualElement, Static.NavigationService.NavigateToBlog);
        }

        private void Hiring_Click(object sender, EventArgs e)
        {
            this.ClickButton(sender as VisualElement, Static.NavigationService.NavigateToHiring);
        }

        private void Franciza_Click(object sender, EventArgs e)
        {
            this.ClickButton(sender as VisualElement, Static.NavigationService.NavigateToFranciza);
        }

        private void Legal_Click(object sender, EventArgs e)
        {
            this.ClickButton(sender as VisualElement, Static.NavigationService.NavigateToLegal);
        }

        private void MyAccountExit_Click(object sender, EventArgs e)
        {
            this.ClickButton(sender as VisualElement, Static.LogOut);
        }

        private void BtnDeleteAccount_Tapped(object sender, EventArgs e)
        {
            this.ClickButton(sender as VisualElement, Static.RemoveAccount);
        }
    }
}

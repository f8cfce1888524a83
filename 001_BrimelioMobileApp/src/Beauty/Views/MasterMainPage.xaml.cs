/*
 * Puts a supplied detail page inside a flyout shell that splits on portrait and allows swipe
 * gestures, and passes each flyout open or close to masterMenu.
 */
using System;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Brimelio.MobileApp.Beauty.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class MasterMainPage : FlyoutPage
    {
        public MasterMainPage(Page detail)
        {
            Title = "";
            FlyoutLayoutBehavior = FlyoutLayoutBehavior.SplitOnPortrait;
            IsGestureEnabled = true;

            Detail = detail;

            InitializeComponent();

            // Subscribed after InitializeComponent, because the handler uses masterMenu, which the
            // XAML load assigns.
            this.IsPresentedChanged += MasterMainPage_IsPresentedChanged;
        }

        private void MasterMainPage_IsPresentedChanged(object sender, EventArgs e)
        {
            this.masterMenu.RootPageIsPresentedChanged();
        }
    }
}

/*
 * Shows a news list whose rows act when tapped, or when a button in a row passes its message item,
 * by opening that item's external link in a browser or running its app navigation action; going
 * back returns to the main screen.
 */
using Brimelio.MobileApp.Beauty.Interfaces;
using Brimelio.MobileApp.Beauty.ViewModels;
using Brimelio.MobileApp.Shared.Models;
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Brimelio.MobileApp.Beauty.Views
{
	public partial class NewsView : NewsBaseView, IContentPage, IDisposable
	{
		public NewsView(BasePage parentUI)
		{
			InitializeComponent();

			ParentUI = parentUI;
		}

		#region IContentPage implementation

		public void OnViewReturn()
		{
			Static.NavigationService.NavigateToMain(BasePage.ContentType.NewsView);
		}

		public BaseViewModel BaseViewModel => ViewModel;

		public void OnViewOk() { }

		#endregion IContentPage implementation

		private void LvwNewsDetails_ItemSelected(object sender, SelectedItemChangedEventArgs e)
		{
			// Clearing SelectedItem below raises this event again with a null item, and this
			// return ends that second pass.
			if (e.SelectedItem == null) return;

			var listView = sender as ListView;
			if (listView == null) return;

			// Deselect Item
			listView.SelectedItem = null;
		}

		private void LvwNewsDetails_ItemTapped(object sender, ItemTappedEventArgs e)
		{
			if (e.Item == null) return;

			// Items that are not message objects become null here and ItemAction ignores them.
			ItemAction(e.Item as ContactOneSignalMessageDto);
		}

		private void NoPaddingButton_Clicked(object sender, EventArgs e)
		{
			var btn = sender as Controls.NoPaddingButton;

			ItemAction(btn.CommandParameter as ContactOneSignalMessageDto);
		}

		private async void ItemAction(ContactOneSignalMessageDto item)
		{
			if (item == null) return;

			// A non-empty ExternalLink wins; the notification action type is used only when no
			// link is set.
			if (!string.IsNullOrEmpty(item.ExternalLink))
			{
				await Static.NavigationService.OpenBrowser(item.ExternalLink);
			}
			else
			{
				await App.NavigationAction(item.OneSignalNotificationActionTypeID);
			}
		}
	}
}

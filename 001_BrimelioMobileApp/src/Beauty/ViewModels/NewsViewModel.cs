/*
 * Loads the contact's message history in pages of ten into a bindable collection and gives each
 * message a date label and an icon for display. LoadData replaces the collection with the first
 * page, announces the new instance and then marks messages as read on the service. The load-next
 * command appends later pages, using the number already held as the offset. LoadData has to run
 * first, because the command reads Messages.Count() and Messages has no value until then.
 */
using Brimelio.MobileApp.Beauty.Helpers;
using Brimelio.MobileApp.Beauty.Services;
using Brimelio.MobileApp.Shared.Helpers;
using Brimelio.MobileApp.Shared.Models;
using System.Collections.Specialized;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using Xamarin.Forms;

namespace Brimelio.MobileApp.Beauty.ViewModels
{
	public class NewsViewModel : BaseViewModel
	{
		public ICommand LoadNextCommand { get; private set; }

		public ObservableRangeCollection<ContactOneSignalMessageDto> Messages { get; set; }

		public NewsViewModel()
		{
			LoadNextCommand = new Command(OnLoadNextCommandExecute);
		}

		public async Task LoadData()
		{
			IsBusy = true;

			var items = await DataService.GetMessageHistory(0, 10);

			if (items != null)
			{
				SetMessageExtensions(items);
				// A new collection instance replaces the old one, so the explicit
				// NotifyPropertyChanged below is what tells bindings to pick it up.
				Messages = new ObservableRangeCollection<ContactOneSignalMessageDto>(items);
			}
			else
				Messages = new ObservableRangeCollection<ContactOneSignalMessageDto>();

			NotifyPropertyChanged(nameof(Messages));

			// Messages are marked read only after the first page has been assigned and announced.
			await DataService.MarkMessageAsRead();

			IsBusy = false;
		}

		private async void OnLoadNextCommandExecute()
		{
			// The offset is the count already loaded, e.g. 10 loaded gives offset 10.
			var items = await DataService.GetMessageHistory(Messages.Count(), 10);

			if (items != null)
			{
				// An empty page means no older messages remain, so nothing is added.
				if (items.Count() > 0)
				{
					SetMessageExtensions(items);
					// The page is added after the items already held, so the list keeps the order
					// of the service's pages.
					Messages.AddRange(items, NotifyCollectionChangedAction.Add);
				}
			}
		}


		/// <summary>
		/// Runs the items in parallel, and each iteration writes only to its own item. The label is
		/// the type name, a pipe, then CreatedOn as a two-digit day, a two-digit month and a
		/// four-digit year, separated by dots.
		/// </summary>
		private void SetMessageExtensions(System.Collections.Generic.IEnumerable<ContactOneSignalMessageDto> collection)
		{
			Parallel.ForEach(collection, item =>
			{
				string createdOn = item.CreatedOn.ToString("dd.MM.yyyy");
				switch ((Static.OneSignalNotificationActionType)item.OneSignalNotificationActionTypeID)
				{
					case Static.OneSignalNotificationActionType.Lifestyle_Ponturi:
						item.ActionTypeLabel = "Ponturi | " + createdOn;
						item.Icon = ImageSource.FromFile("ponturi.png");
						break;
					case Static.OneSignalNotificationActionType.Oferte:
						item.ActionTypeLabel = "Oferte | " + createdOn;
						item.Icon = ImageSource.FromFile("oferte.png");
						break;
					case Static.OneSignalNotificationActionType.Progarmari_ConfiguratorServici:
						item.ActionTypeLabel = "Programare | " + createdOn;
						item.Icon = ImageSource.FromFile("programare.png");
						break;
					case Static.OneSignalNotificationActionType.Galerie:
						item.ActionTypeLabel = "Galerie | " + createdOn;
						item.Icon = ImageSource.FromFile("gallery.png");
						break;
					case Static.OneSignalNotificationActionType.Chat:
						item.ActionTypeLabel = "Chat | " + createdOn;
						item.Icon = ImageSource.FromFile("chat.png");
						break;
					case Static.OneSignalNotificationActionType.ContulMeu:
						item.ActionTypeLabel = "Contul meu | " + createdOn;
						item.Icon = ImageSource.FromFile("myPhotoSmall.png");
						break;
					case Static.OneSignalNotificationActionType.VreauInSUA:
						item.ActionTypeLabel = "Vreau in SUA | " + createdOn;
						item.Icon = ImageSource.FromFile("flag.png");
						break;
					case Static.OneSignalNotificationActionType.Magazin:
						item.ActionTypeLabel = "Shop | " + createdOn;
						item.Icon = ImageSource.FromFile("cart.png");
						break;
					case Static.OneSignalNotificationActionType.Cadou:
						item.ActionTypeLabel = "Cadou | " + createdOn;
						item.Icon = ImageSource.FromFile("gift.png");
						break;
					// Unknown type IDs get the bare date as the label, and no icon is set here.
					default:
						item.ActionTypeLabel = createdOn;
						break;
				}

				// A message's own image takes the place of the type icon. ImageUrl must be an
				// absolute URI, or the Uri constructor throws.
				if (item.HasImage)
				{
					item.Icon = ImageSource.FromUri(new System.Uri(item.ImageUrl));
				}
			});
		}
	}
}

/*
 * Loads the phone's contacts once, when the view model is built, from the IContactManager that the
 * platform registers with the DependencyService. FilteredContacts has no field of its own: it is
 * worked out from the contacts and SearchText each time it is read. A change of SearchText, and
 * the end of the load, both raise a notice for FilteredContacts so a bound list reads it again.
 * SelectedContact is only stored and announced.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Brimelio.MobileApp.Beauty.Interfaces;
using Brimelio.MobileApp.Beauty.Models;
using Xamarin.Forms;

namespace Brimelio.MobileApp.Beauty.ViewModels
{
    /// <summary>
    /// The phone's contacts, narrowed by the search text, and the one the user picked.
    /// </summary>
    public class ContactListViewModel : BaseViewModel
    {
        /// <summary>
        /// Starts as an empty list, so FilteredContacts returns an empty list before the load ends
        /// and when no contact manager is registered.
        /// </summary>
        private IList<PhoneContact> contacts = new List<PhoneContact>();
        private PhoneContact selectedContact;
        private string searchText;

        public PhoneContact SelectedContact
        {
            get
            {
                return selectedContact;
            }

            set
            {
                if (selectedContact == value)
                {
                    return;
                }

                selectedContact = value;

                NotifyPropertyChanged("SelectedContact");
            }
        }

        public string SearchText
        {
            get
            {
                return searchText;
            }

            set
            {
                if (searchText == value)
                {
                    return;
                }

                searchText = value;

                NotifyPropertyChanged("SearchText");
                // FilteredContacts stores nothing, so this notice is the only thing that makes a
                // bound list run the filter again.
                NotifyPropertyChanged("FilteredContacts");
            }
        }

        /// <summary>
        /// Contacts whose name or number holds the search text, ignoring case.
        /// </summary>
        public IList<PhoneContact> FilteredContacts
        {
            get
            {
                if (string.IsNullOrWhiteSpace(searchText))
                {
                    // A null, empty or blank search returns the loaded list itself rather than a
                    // filtered copy.
                    return contacts;
                }

                var text = searchText.Trim();
                // The name match ignores case, while the number match is a plain Contains. A null
                // name or number counts as empty and never matches. Example: a search of " 07 " is
                // trimmed to "07" and matches the number "0722123".
                return contacts.Where(x => (x.Name ?? "").IndexOf(text, StringComparison.OrdinalIgnoreCase) >= 0
                    || (x.PhoneNumber ?? "").Contains(text)).ToList();
            }
        }

        public ContactListViewModel()
        {
            // The load is started but not awaited, so the constructor returns before any contacts
            // arrive.
            LoadContacts();
        }

        private async void LoadContacts()
        {
            var contactManager = DependencyService.Get<IContactManager>();
            if (contactManager == null)
            {
                return;
            }

            try
            {
                // A null result becomes an empty list, so the filter's Where never runs on null.
                contacts = await contactManager.RetrieveContactsAsync() ?? new List<PhoneContact>();
                NotifyPropertyChanged("FilteredContacts");
            }
            catch (Exception ex)
            {
                // On failure the error is only written to the console and the list keeps its
                // earlier contents.
                Console.WriteLine(ex.ToString());
            }
        }
    }
}

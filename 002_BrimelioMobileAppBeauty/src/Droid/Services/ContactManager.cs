/*
 * Reads the phone's contacts through Xamarin.Essentials into PhoneContact items. It checks the
 * read permission but never requests it. Each entry is raised through OnContactLoaded as soon as
 * it is added, and IsLoading is set while the loop runs.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Brimelio.MobileApp.Beauty.Droid.Services;
using Brimelio.MobileApp.Beauty.Interfaces;
using Brimelio.MobileApp.Beauty.Models;
using Xamarin.Essentials;
using Xamarin.Forms;

[assembly: Dependency(typeof(ContactManager))]
namespace Brimelio.MobileApp.Beauty.Droid.Services
{
    /// <summary>
    /// The phone's address book, read once the contacts permission is granted.
    /// </summary>
    public class ContactManager : IContactManager
    {
        /// <summary>
        /// Raised once per contact in the order read, so a listener can show entries before the
        /// whole list is returned.
        /// </summary>
        public event EventHandler<ContactEventArgs> OnContactLoaded;

        public bool IsLoading { get; private set; }

        public async Task<bool> CheckAccess()
        {
            return await Permissions.CheckStatusAsync<Permissions.ContactsRead>() == PermissionStatus.Granted;
        }

        public async Task<IList<PhoneContact>> RetrieveContactsAsync(CancellationToken? token = null)
        {
            var contacts = new List<PhoneContact>();
            if (!await CheckAccess())
            {
                // Without permission the result is an empty list, not an exception.
                return contacts;
            }

            IsLoading = true;
            // A null token becomes CancellationToken.None, which can never be cancelled.
            foreach (var entry in await Contacts.GetAllAsync(token ?? CancellationToken.None))
            {
                // Checked between entries; a cancel returns the contacts gathered so far rather
                // than throwing.
                if (token.HasValue && token.Value.IsCancellationRequested)
                {
                    break;
                }

                // Only the first phone number is kept; a contact with none gets a null
                // PhoneNumber.
                var contact = new PhoneContact { Name = entry.DisplayName, PhoneNumber = entry.Phones.FirstOrDefault()?.PhoneNumber };
                contacts.Add(contact);
                OnContactLoaded?.Invoke(this, new ContactEventArgs(contact));
            }
            IsLoading = false;

            return contacts;
        }
    }
}

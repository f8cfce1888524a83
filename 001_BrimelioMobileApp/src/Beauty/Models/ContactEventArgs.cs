using System;

namespace Brimelio.MobileApp.Beauty.Models
{
    /// <summary>
    /// Carries the contact that IContactManager.OnContactLoaded reports as just loaded.
    /// </summary>
    public class ContactEventArgs : EventArgs
    {
        public PhoneContact Contact { get; }

        public ContactEventArgs(PhoneContact contact)
        {
            Contact = contact;
        }
    }
}

namespace Brimelio.MobileApp.Beauty.Models
{
    /// <summary>
    /// A contact from the phone's address book: its display name and one phone number.
    /// </summary>
    public class PhoneContact
    {
        public string Name { get; set; }
        public string PhoneNumber { get; set; }

        public PhoneContact()
        {
        }
    }
}

/*
 * Plain record pairing a key and a mobile phone with a decimal chance count.
 */
using System;

namespace Brimelio.MobileApp.Shared.Models
{
    public class ContactContestChance
    {
        public Guid PublicKey { get; set; }
        public string MobilePhone { get; set; }
        public decimal Chances { get; set; }
    }
}

/*
 * Plain record of a key, a name and an integer count of warranty days.
 */
using System;

namespace Brimelio.MobileApp.Shared.Models
{
    public class WarrantyServiceDto
    {
        public Guid Publickey { get; set; }
        public string Name { get; set; }
        public int DaysOfWarranty { get; set; }
    }
}

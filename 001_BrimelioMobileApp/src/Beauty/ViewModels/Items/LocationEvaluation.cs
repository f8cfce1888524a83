using System;

namespace Brimelio.MobileApp.Beauty.ViewModels.Items
{
    /// <summary>
    /// A salon seen in the visits being rated, from which one salon card is built.
    /// </summary>
    public class LocationEvaluation
    {
        public Guid LocationKey { get; set; }
        public string LocationName { get; set; }
        public DateTime TransactionDate { get; set; }
    }
}

/*
 * Three byte-backed bonus states, valued 0, 1 and 2 by declaration order.
 */
namespace Brimelio.MobileApp.Beauty.Models
{
    public enum CustomerCategoryBonusState : byte
    {
        Inactive,
        Active,
        Selected
    }
}

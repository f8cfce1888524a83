/*
 * Plain pair of a mobile phone and a decimal chance count.
 */
namespace Brimelio.MobileApp.Shared.Models
{
    public class PostContestChanceDto
    {
        public string MobilePhone { get; set; }
        public decimal Chances { get; set; }
    }
}

/*
 * Plain pair of a mobile phone and a text reason.
 */
namespace Brimelio.MobileApp.Shared.Models
{
    public class PostContestChanceResponse
    {
        public string MobilePhone { get; set; }
        public string Reason { get; set; }        
    }
}

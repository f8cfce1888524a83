/*
 * Plain post body for one star rating with keys, a time and a reason id; the Int16 star count is
 * unchecked.
 */
using System;

namespace Brimelio.MobileApp.Shared.Models
{
    public class UserEvaluationPostDto
    {
        public Guid ContactBaseKey { get; set; }
        public Int16 NumberOfStarts { get; set; }
        public DateTime TransactionDate { get; set; }
        public Guid LocationBaseKey { get; set; }
        public Guid UserBaseKey { get; set; }
        public int UserEvaluationReasonTypeID { get; set; }
    }
}

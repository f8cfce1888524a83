/*
 * Plain record of one staff visit for a contact: keys, time, location and user names, user picture
 * bytes and an evaluated flag.
 */
using System;

namespace Brimelio.MobileApp.Shared.Models
{
    public class UserEvaluationDto
    {
        public Guid UserBaseKey { get; set; }
        public Guid ContactBaseKey { get; set; }
        public DateTime TransactionDate { get; set; }
        public Guid LocationBaseKey { get; set; }
        public string LocationName { get; set; }
        public string UserName { get; set; }
        public byte[] UserPicture { get; set; }
        public string UserWorkFunctionName { get; set; }
        public bool IsEvaluated { get; set; }

        public UserEvaluationDto()
        {

        }
    }
}

/*
 * Plain post entry for one user, time and location, holding a list of skill entries.
 */
using System;
using System.Collections.Generic;

namespace Brimelio.MobileApp.Shared.Models
{
    public class UserEvaluationExtensionPostDto
    {
        public int UserEvaluationBaseID { get; set; }
        public Guid UserBaseKey { get; set; }
        public DateTime TransactionDate { get; set; }
        public Guid LocationBaseKey { get; set; }

        public List<UserEvaluationSkillPostDto> UserEvaluationSkillPostDtos { get; set; }

        /// <summary>
        /// A new instance starts with an empty skill list rather than null. Assigning null later is
        /// still possible.
        /// </summary>
        public UserEvaluationExtensionPostDto()
        {
            UserEvaluationSkillPostDtos = new List<UserEvaluationSkillPostDto>();
        }
    }
}

/*
 * Plain post body holding a contact key, a message and a list of extension entries.
 */
using System;
using System.Collections.Generic;

namespace Brimelio.MobileApp.Shared.Models
{
    public class UserEvaluationBasePostDto
    {
        public Guid ContactBaseKey { get; set; }
        public string Message { get; set; }
        public List<UserEvaluationExtensionPostDto> UserEvaluationExtensionPostDtos { get; set; }

        /// <summary>
        /// Starts the list empty so callers can add to it at once. The setter can still replace it
        /// with null.
        /// </summary>
        public UserEvaluationBasePostDto()
        {
            UserEvaluationExtensionPostDtos = new List<UserEvaluationExtensionPostDto>();
        }
    }
}

/*
 * Plain record of a star value as Int16 with two integer ids; no range check.
 */
using System;

namespace Brimelio.MobileApp.Shared.Models
{
    public class UserEvaluationSkillPostDto
    {
        public int UserEvaluationExtensionID { get; set; }
        public Int16 Stars { get; set; }
        public int UserEvaluationTypeID { get; set; }
    }
}

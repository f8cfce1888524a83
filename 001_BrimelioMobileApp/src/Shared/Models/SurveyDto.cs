/*
 * Derives from BaseModel, yet its three auto-properties never raise PropertyChanged when set.
 */
using System;

using Brimelio.MobileApp.Shared.Models;

namespace Brimelio.MobileApp.Shared.Models
{
    public class SurveyDto : BaseModel
    {
        public int ID { get; set; }
        public bool IsEmployeeSurvey { get; set; }
        public Guid ContactBaseKey { get; set; }
    }
}

/*
 * Firebase Analytics operations: setup, enable, disable, user id and properties, event logging
 * with optional string parameters, and current-screen reporting. Each call returns a success bool.
 */
using System.Collections.Generic;

namespace Brimelio.MobileApp.Beauty.Interfaces
{
    public interface IFirebaseAnalyticsService
    {
        bool AnalyticsSetup();
        bool AnalyticsEnable();
        bool AnalyticsDisable();
        bool AnalyticsSetId(string id);
        bool AnalyticsSetUserProp(string prop, string value);
        bool AnalyticsLogEvent(string eventName, IDictionary<string, string> keyValues = null);
        bool AnalyticsSendCurrentScreen(string screenName, string screenClass = null);
    }
}

/*
 * Platform services: opening maps and external apps, notification permission checks and requests,
 * base URL and current version.
 */
using System.Threading.Tasks;

namespace Brimelio.MobileApp.Beauty.Interfaces
{
    public interface IAppShare
    {
        void OpenMap(string destinationAddress);

        bool OpenApp(string url, string failureMessage, string packageName);

        bool NotificationsPermissionEnabled();

        Task<bool> RequestNotificationPermission(string message);

        string BaseUrl();

        string CurrentVersion();
    }
}

/*
 * Declares members for reading the installed and latest version numbers and for opening a store
 * page, with overloads that take another app's name.
 */
using System.Threading.Tasks;

namespace Brimelio.MobileApp.Beauty.Interfaces
{
    public interface ILatestVersion
    {
        string InstalledVersionNumber { get; }
        Task<bool> IsUsingLatestVersion();
        Task<string> GetLatestVersionNumber();
        Task<string> GetLatestVersionNumber(string appName);
        Task OpenAppInStore();
        Task OpenAppInStore(string appName, string appId);
    }
}

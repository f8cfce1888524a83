// Stand-in for Xam.Plugin.LatestVersion (Plugin.LatestVersion, not served by NuGet) on the phone: the store's lookup
// of an app's newest published version. The phone's store lists the installed app at its "storeVersion" setting
// (null: no newer version) and no other app.
using System.Threading.Tasks;
using Phone;

namespace Plugin.LatestVersion
{
    public interface ILatestVersion
    {
        Task<string> GetLatestVersionNumber(string appName);
    }

    public static class CrossLatestVersion
    {
        public static ILatestVersion Current { get; } = new StoreLookup();

        class StoreLookup : ILatestVersion
        {
            public Task<string> GetLatestVersionNumber(string appName) =>
                Task.FromResult(appName == PhoneDevice.PackageName ? PhoneDevice.StoreVersion : null);
        }
    }
}

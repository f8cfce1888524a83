using Brimelio.MobileApp.Beauty.Interfaces;
using Xamarin.Forms;

namespace Brimelio.MobileApp.Beauty.Helpers
{
    /// <summary>
    /// Entry point to the platform's ILatestVersion, registered with the DependencyService by each
    /// platform head.
    /// </summary>
    public static class CrossLatestVersion
    {
        public static ILatestVersion Current => DependencyService.Get<ILatestVersion>();
    }
}

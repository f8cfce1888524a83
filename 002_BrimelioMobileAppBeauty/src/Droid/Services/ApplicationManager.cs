/*
 * Android side of IApplicationManager, registered with DependencyService: it finishes the main
 * activity or opens the app's system settings page.
 */
using Brimelio.MobileApp.Beauty.Droid.Services;
using Brimelio.MobileApp.Beauty.Interfaces;
using Xamarin.Forms;

[assembly: Dependency(typeof(ApplicationManager))]
namespace Brimelio.MobileApp.Beauty.Droid.Services
{
    public class ApplicationManager : IApplicationManager
    {
        public void CloseApp()
        {
            MainActivity.Instance.Finish();
        }

        public void OpenSettings()
        {
            Xamarin.Essentials.AppInfo.ShowSettingsUI();
        }
    }
}

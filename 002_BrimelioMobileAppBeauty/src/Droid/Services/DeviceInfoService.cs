/*
 * Reports the device model, OS version, app version and whether the app runs on an emulator, all
 * read from Xamarin.Essentials.
 */
using Brimelio.MobileApp.Beauty.Droid.Services;
using Brimelio.MobileApp.Beauty.Interfaces;
using Xamarin.Essentials;
using Xamarin.Forms;

[assembly: Dependency(typeof(DeviceInfoService))]
namespace Brimelio.MobileApp.Beauty.Droid.Services
{
    public class DeviceInfoService : IDeviceInfo
    {
        public string Name => DeviceInfo.Model;
        public string OSVersion => DeviceInfo.VersionString;
        public string ApplicationVersion => AppInfo.VersionString;
        /// <summary>
        /// An emulator reports DeviceType.Virtual, so it counts as a simulator.
        /// </summary>
        public bool IsSimulator => DeviceInfo.DeviceType == DeviceType.Virtual;
    }
}

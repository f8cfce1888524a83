using Brimelio.MobileApp.Beauty.Droid.Services;
using Brimelio.MobileApp.Beauty.Interfaces;
using Phone;
using Xamarin.Forms;

[assembly: Dependency(typeof(DeviceInfoService))]
namespace Brimelio.MobileApp.Beauty.Droid.Services
{
    public class DeviceInfoService : IDeviceInfo
    {
        public string Name => PhoneDevice.Model;
        public string OSVersion => PhoneDevice.OSVersion;
        public string ApplicationVersion => Xamarin.Essentials.AppInfo.VersionString;
        public bool IsSimulator => false;
    }
}

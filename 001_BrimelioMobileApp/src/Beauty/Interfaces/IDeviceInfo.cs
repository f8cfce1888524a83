/*
 * Read-only device facts: name, OS version, application version, simulator flag.
 */
namespace Brimelio.MobileApp.Beauty.Interfaces
{
    public interface IDeviceInfo
    {
        string Name { get; }
        string OSVersion { get; }
        string ApplicationVersion { get; }
        bool IsSimulator { get; }
    }
}

// Stand-in for Xamarin.Essentials on the phone: the device's location, from Phone.PhoneDevice.Location.
using System;
using System.Threading.Tasks;
using Phone;

namespace Xamarin.Essentials
{
    public enum GeolocationAccuracy
    {
        Best = 5
    }

    /// <summary>The phone's fix is there at once, at its one accuracy, so the request's accuracy and timeout change nothing.</summary>
    public class GeolocationRequest
    {
        public GeolocationRequest(GeolocationAccuracy accuracy, TimeSpan timeout) { }
    }

    public class Location
    {
        public Location(double latitude, double longitude) { Latitude = latitude; Longitude = longitude; }

        public double Latitude { get; }
        public double Longitude { get; }
    }

    public static class Geolocation
    {
        // Throws PermissionException without location permission, as the real one does; null when the phone has no fix
        // or its location is off (there the real one throws FeatureNotEnabledException).
        public static async Task<Location> GetLocationAsync(GeolocationRequest request)
        {
            if (request == null)
                throw new ArgumentNullException(nameof(request));
            var status = await Permissions.CheckStatusAsync<Permissions.LocationWhenInUse>();
            if (status != PermissionStatus.Granted)
                throw new PermissionException($"{nameof(Permissions.LocationWhenInUse)} permission was not granted: {status}");
            var fix = PhoneDevice.Location;
            if (fix == null || fix.Length < 2 || !PhoneDevice.LocationEnabled)
                return null;
            return new Location(fix[0], fix[1]);
        }
    }
}

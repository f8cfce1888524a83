// Stand-in for Xamarin.Essentials on the phone: the device's location, from Phone.PhoneDevice.Location.
using System;
using System.Threading;
using System.Threading.Tasks;
using Phone;

namespace Xamarin.Essentials
{
    public enum GeolocationAccuracy
    {
        Default = 0,
        Lowest = 1,
        Low = 2,
        Medium = 3,
        High = 4,
        Best = 5
    }

    public class GeolocationRequest
    {
        public GeolocationRequest() { }
        public GeolocationRequest(GeolocationAccuracy accuracy) { DesiredAccuracy = accuracy; }
        public GeolocationRequest(GeolocationAccuracy accuracy, TimeSpan timeout) { DesiredAccuracy = accuracy; Timeout = timeout; }

        public TimeSpan Timeout { get; set; }
        public GeolocationAccuracy DesiredAccuracy { get; set; }
    }

    public class Location
    {
        public Location() { }
        public Location(double latitude, double longitude) { Latitude = latitude; Longitude = longitude; Timestamp = DateTimeOffset.UtcNow; }

        public double Latitude { get; set; }
        public double Longitude { get; set; }
        public DateTimeOffset Timestamp { get; set; }
        public double? Accuracy { get; set; }

        public override string ToString() => $"Latitude: {Latitude}, Longitude: {Longitude}, Timestamp: {Timestamp}";
    }

    public static class Geolocation
    {
        public static Task<Location> GetLocationAsync() => GetLocationAsync(new GeolocationRequest(), CancellationToken.None);

        public static Task<Location> GetLocationAsync(GeolocationRequest request) => GetLocationAsync(request, CancellationToken.None);

        // Throws PermissionException without location permission, as the real one does; null when the phone has no fix
        // or its location is off (there the real one throws FeatureNotEnabledException).
        public static async Task<Location> GetLocationAsync(GeolocationRequest request, CancellationToken cancelToken)
        {
            if (request == null)
                throw new ArgumentNullException(nameof(request));
            var status = await Permissions.CheckStatusAsync<Permissions.LocationWhenInUse>();
            if (status != PermissionStatus.Granted)
                throw new PermissionException($"{nameof(Permissions.LocationWhenInUse)} permission was not granted: {status}");
            cancelToken.ThrowIfCancellationRequested();
            var fix = PhoneDevice.Location;
            if (fix == null || fix.Length < 2 || !PhoneDevice.LocationEnabled)
                return null;
            return new Location(fix[0], fix[1]);
        }
    }
}

// The location library (003) on the stand-in phone. The host's part: the phone's location and the permissions its user
// gave; the rest is what an app does with the library, with the application's context.
using System;
using System.Threading.Tasks;
using Android.App;
using Android.Locations;
using Android.OS;
using Galvorio.Hms.Location;
using Phone;

PhoneDevice.Location = new[] { 46.7712, 23.6236 };
PhoneDevice.Permissions["android.permission.ACCESS_FINE_LOCATION"] = true;
PhoneDevice.Permissions["android.permission.ACCESS_MOCK_LOCATION"] = true;

var context = Application.Instance;
var client = new FusedLocationProviderClient(context);
var settings = new SettingsClient(context);

var phone = await client.GetLastLocationAsync();
Console.WriteLine($"Phone's location: {phone.Latitude:0.0000}, {phone.Longitude:0.0000} ({phone.Provider})");

// Mock mode is switched on before the mock point is set. The next GetLastLocationAsync runs after
// both, which is why it is labelled as the mock-mode location.
await client.SetMockModeAsync(true);
await client.SetMockLocationAsync(new Location("gps") { Latitude = 44.4268, Longitude = 26.1025 });
var last = await client.GetLastLocationAsync();
Console.WriteLine($"Last location in mock mode: {last.Latitude:0.0000}, {last.Longitude:0.0000} ({last.Provider})");
var availability = await client.GetLocationAvailabilityAsync();
Console.WriteLine($"Location available: {availability.IsLocationAvailable}");
// A default LocationRequest is passed, with none of its settings changed.
var address = await client.GetLastLocationWithAddressAsync(new LocationRequest());
Console.WriteLine($"Address: {address.City}, {address.CountryName}");

var callback = new UpdateCallback();
// Updates go to the callback on the main looper. The callback's task completes with the first
// location received.
await client.RequestLocationUpdatesAsync(new LocationRequest(), callback, Looper.MainLooper);
// WaitAsync throws a TimeoutException if no update arrives within ten seconds. That ends the
// program before the updates are removed.
var update = await callback.Update.Task.WaitAsync(TimeSpan.FromSeconds(10));
Console.WriteLine($"Update received: {update.Latitude:0.0000}, {update.Longitude:0.0000}");
// The same callback object that registered the updates is passed to remove them.
await client.RemoveLocationUpdatesAsync(callback);
Console.WriteLine("Updates removed");

// The builder calls are chained, each returning the builder, and Build makes the request. The next
// line runs only if the awaited check completes without throwing.
await settings.CheckLocationSettingsAsync(new LocationSettingsRequest.Builder().AddLocationRequest(new LocationRequest()).Build());
Console.WriteLine("Location settings: satisfied");

var service = ActivityIdentification.GetService(context);
// GetService may give null, which is printed as none.
Console.WriteLine($"Activity identification service: {(service == null ? "none" : "ready")}");

Console.WriteLine($"Geofence error {GeofenceErrorCodes.GeofenceInsufficientPermission}: {GeofenceErrorCodes.GetErrorMessage(GeofenceErrorCodes.GeofenceInsufficientPermission)}");

/// <summary>Keeps the first location it is given.</summary>
class UpdateCallback : LocationCallback
{
    /// <summary>
    /// Lets the main program await the first update from outside the callback.
    /// </summary>
    public TaskCompletionSource<Location> Update { get; } = new TaskCompletionSource<Location>();

    /// <summary>
    /// TrySetResult ignores every call after the first, so later updates neither throw nor replace
    /// the stored location.
    /// </summary>
    public override void OnLocationResult(LocationResult result) => Update.TrySetResult(result.LastLocation);
}

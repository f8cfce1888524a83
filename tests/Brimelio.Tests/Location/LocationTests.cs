/*
 * Drives the location library's clients and helpers against the simulated phone, checking each
 * result against the PhoneDevice state that the test set. A field initializer snapshots the phone
 * state before each test. The constructor then sets a fixed position, enables location, puts the
 * app in the foreground, grants only fine location and builds a new FusedLocationProviderClient.
 * Dispose puts the snapshot back, so the tests in the shared "phone" collection don't see each
 * other's changes. Recorder collects what the location callbacks deliver, in order, and Code is a
 * minimal Java-backed error code for the error adaptor.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Android.App;
using Android.Content;
using Android.Runtime;
using Com.Galvorio.Hms.Support.Api.Entity.Location.Offlinelocation;
using Galvorio.Hms.Common;
using Galvorio.Hms.Common.Api;
using Galvorio.Hms.Common.Internal;
using Galvorio.Hms.Location;
using Galvorio.Hms.Support.Api.Entity.Location.Binder;
using Galvorio.Hms.Support.Api.Entity.Location.Common;
using Galvorio.Hms.Support.Api.Location.Common;
using Galvorio.Hms.Support.Api.Location.Common.Exception;
using Phone;
using Xunit;
using Fix = Android.Locations.Location;

namespace Brimelio.Tests.LocationKit
{
    /// <summary>
    /// The location library (003) through its own classes, on the phone's JNI runtime and HMS Core stand-ins.
    /// </summary>
    [Collection("phone")]
    public class LocationTests : IDisposable
    {
        /// <summary>
        /// Fine is granted by the constructor. Mock starts denied, so the mock-mode test can first
        /// see the call refused.
        /// </summary>
        const string Fine = "android.permission.ACCESS_FINE_LOCATION", Mock = "android.permission.ACCESS_MOCK_LOCATION";
        readonly Context context = Application.Instance;
        readonly FusedLocationProviderClient client;
        /// <summary>
        /// Field initializers run before the constructor body, so this holds the phone as the
        /// previous test left it. The permission dictionary is copied because the constructor then
        /// clears the shared one.
        /// </summary>
        readonly (double[], bool, bool, Dictionary<string, bool>) device =
            (PhoneDevice.Location, PhoneDevice.LocationEnabled, PhoneDevice.InForeground, new Dictionary<string, bool>(PhoneDevice.Permissions));

        public LocationTests()
        {
            // Every test starts at this position, and assertions on 46.7712 read it back.
            PhoneDevice.Location = new[] { 46.7712, 23.6236 };
            PhoneDevice.LocationEnabled = true;
            PhoneDevice.InForeground = true;
            // After clearing, only fine location is granted, so mock location, geofence and camera
            // checks fail unless a test grants them.
            PhoneDevice.Permissions.Clear();
            PhoneDevice.Permissions[Fine] = true;
            client = new FusedLocationProviderClient(context);
        }

        /// <summary>The phone as the other tests found it.</summary>
        public void Dispose()
        {
            (PhoneDevice.Location, PhoneDevice.LocationEnabled, PhoneDevice.InForeground, var permissions) = device;
            // The saved entries are refilled into the same dictionary instance, so any holder of
            // PhoneDevice.Permissions sees the restored grants.
            PhoneDevice.Permissions.Clear();
            foreach (var permission in permissions)
                PhoneDevice.Permissions.Add(permission.Key, permission.Value);
        }

        /// <summary>
        /// Results gets each update's LastLocation, and Availability gets each IsLocationAvailable
        /// flag, both in arrival order. The base OnLocationResult still runs.
        /// </summary>
        class Recorder : LocationCallback
        {
            public readonly List<Fix> Results = new List<Fix>();
            public readonly List<bool> Availability = new List<bool>();

            public override void OnLocationResult(LocationResult result)
            {
                Results.Add(result.LastLocation);
                base.OnLocationResult(result);
            }

            public override void OnLocationAvailability(LocationAvailability availability) => Availability.Add(availability.IsLocationAvailable);
        }

        /// <summary>
        /// In the adaptor test, StatusCode 0 completes the task with the result, and 10205 fails it
        /// with an ApiException whose message is "code: reason".
        /// </summary>
        class Code : Java.Lang.Object, IResponseErrorCode
        {
            public int StatusCode { get; set; }
            public string ErrorReason { get; set; }
        }

        [Fact]
        public async Task Last_location_and_availability_follow_the_phone()
        {
            // With location enabled, the last location is the phone's position and availability is
            // true. Once it is disabled, the last location is null and availability is false.
            var last = await client.GetLastLocationAsync();
            Assert.Equal((46.7712, 23.6236), (last.Latitude, last.Longitude));
            Assert.True((await client.GetLocationAvailabilityAsync()).IsLocationAvailable);

            PhoneDevice.LocationEnabled = false;
            Assert.Null(await client.GetLastLocationAsync());
            Assert.False((await client.GetLocationAvailabilityAsync()).IsLocationAvailable);
        }

        [Fact]
        public async Task Updates_reach_the_callback_and_the_PendingIntent_until_removed_and_flush_sends_what_is_pending()
        {
            var callback = new Recorder();
            var intent = PendingIntent.GetBroadcast(context, 0, new Intent(), PendingIntentFlags.UpdateCurrent);
            // The callback is registered with a null looper. The PendingIntent request is capped
            // at two updates by SetNumUpdates(2). On registration the callback gets one
            // availability true and one result at the start position.
            await client.RequestLocationUpdatesExAsync(new LocationRequest(), callback, null);
            await client.RequestLocationUpdatesAsync(new LocationRequest().SetNumUpdates(2), intent);
            Assert.Equal(new[] { true }, callback.Availability);
            Assert.Equal(46.7712, callback.Results.Single().Latitude);

            PhoneDevice.Location = new[] { 44.4268, 26.1025 };
            // The first flush delivers the new position: callback results go from 1 to 2, and the
            // intent's sends go from 1 to 2. The second flush has nothing new pending, so both
            // stay at two.
            await client.FlushLocationsAsync();
            await client.FlushLocationsAsync();
            Assert.Equal(44.4268, callback.Results[1].Latitude);
            Assert.Equal(new[] { 46.7712, 44.4268 }, intent.Sent.Select(i => LocationResult.ExtractResult(i).LastLocation.Latitude));

            // Only the callback is removed. After the move and flush it still has two results, and
            // the PendingIntent, never removed, also stays at two sends.
            await client.RemoveLocationUpdatesAsync(callback);
            PhoneDevice.Location = new[] { 45.6427, 25.5887 };
            await client.FlushLocationsAsync();
            Assert.Equal(2, callback.Results.Count);
            Assert.Equal(2, intent.Sent.Count);
        }

        [Fact]
        public async Task Mock_mode_gives_the_mock_location_to_the_last_location_and_to_updates()
        {
            // Mock mode needs the mock-location permission. The first call fails with
            // PermissionDenied. Once the permission is granted the mode turns on, and the last
            // location is null until a mock location is set.
            Assert.Equal(CommonStatusCodes.PermissionDenied, (await Assert.ThrowsAsync<ApiException>(() => client.SetMockModeAsync(true))).StatusCode);
            PhoneDevice.Permissions[Mock] = true;
            await client.SetMockModeAsync(true);
            Assert.Null(await client.GetLastLocationAsync());

            var callback = new Recorder();
            await client.RequestLocationUpdatesAsync(new LocationRequest(), callback, null);
            // The mock location comes back with provider "mock" although it was built with "gps".
            // The callback gets it as its only result, after an availability false at registration
            // and a true when the mock location arrives.
            await client.SetMockLocationAsync(new Fix("gps") { Latitude = 47.1585, Longitude = 27.6014 });
            Assert.Equal(("mock", 47.1585), ((await client.GetLastLocationAsync()).Provider, callback.Results.Single().Latitude));
            Assert.Equal(new[] { false, true }, callback.Availability);

            // Leaving mock mode gives the phone's own position again.
            await client.SetMockModeAsync(false);
            Assert.Equal(46.7712, (await client.GetLastLocationAsync()).Latitude);
        }

        [Fact]
        public async Task Background_location_shows_its_notification_until_disabled()
        {
            // PhoneDevice.Journal records a posted notification as "[notification id] title: text"
            // and its removal as "[notification id] removed".
            var notification = new Notification.Builder(context).SetContentTitle("Salon").SetContentText("Locatia in fundal").Build();
            await client.EnableBackgroundLocationAsync(7, notification);
            Assert.Equal("[notification 7] Salon: Locatia in fundal", PhoneDevice.Journal.Last());
            await client.DisableBackgroundLocationAsync();
            Assert.Equal("[notification 7] removed", PhoneDevice.Journal.Last());
        }

        [Fact]
        public async Task Offline_location_and_location_with_address_come_from_the_phones_location()
        {
            // GetOfflineLocation returns a library task whose Result is read synchronously and
            // cast from the Java object to HWLocation. At the start position the address fields
            // are filled, while at the far position City is null.
            var offline = client.GetOfflineLocation(new OfflineLocationRequest()).Result.JavaCast<HWLocation>();
            Assert.Equal((46.7712, "Cluj-Napoca", "România"), (offline.Latitude, offline.City, offline.CountryName));

            PhoneDevice.Location = new[] { 48.8566, 2.3522 };
            var far = await client.GetLastLocationWithAddressAsync(new LocationRequest());
            Assert.Equal((48.8566, 2.3522, null), (far.Latitude, far.Longitude, far.City));
        }

        [Fact]
        public async Task Location_settings_are_checked_against_the_phone_and_the_log_configuration_is_kept()
        {
            var settings = new SettingsClient(context);
            var request = new LocationSettingsRequest.Builder().AddLocationRequest(new LocationRequest()).Build();
            // The check passes while location is enabled. With location disabled it fails with
            // ResolutionRequired.
            Assert.NotNull(await settings.CheckLocationSettingsAsync(request));
            PhoneDevice.LocationEnabled = false;
            var failed = await Assert.ThrowsAsync<ApiException>(() => settings.CheckLocationSettingsAsync(request));
            Assert.Equal(CommonStatusCodes.ResolutionRequired, failed.StatusCode);

            // A fresh temp folder is used each run. After SetLogConfigAsync, the next client call
            // writes its method name into location.log in that folder.
            var folder = Path.Combine(Path.GetTempPath(), "hms-log-" + Guid.NewGuid().ToString("N"));
            await settings.SetLogConfigAsync(new LogConfig().SetLogPath(folder));
            await client.GetLastLocationAsync();
            Assert.Contains(LocationNaming.GetLastLocation, File.ReadAllText(Path.Combine(folder, "location.log")));
        }

        [Fact]
        public void Activity_identification_gives_the_service_of_a_context()
        {
            // Both a plain Context and an Activity yield a service.
            var activity = new Activity();
            Assert.NotNull(ActivityIdentification.GetService(context));
            Assert.NotNull(ActivityIdentification.GetService(activity));
        }

        [Fact]
        public void Error_messages_and_the_adaptor_complete_tasks_by_their_codes()
        {
            // The geofence-unavailable message starts with the code's name.
            Assert.StartsWith("GEOFENCE_UNAVAILABLE", GeofenceErrorCodes.GetErrorMessage(GeofenceErrorCodes.GeofenceUnavailable));

            // A zero status completes the task with the very result object that was passed in,
            // which is why Assert.Same is used.
            var done = new Galvorio.Hmf.Tasks.TaskCompletionSource();
            var result = new LocationRequest();
            ServiceErrorCodeAdaptor.Instance.SetTaskByServiceErrorCode(done, new Code { StatusCode = 0 }, result);
            Assert.Same(result, done.Task.Result);

            var failed = new Galvorio.Hmf.Tasks.TaskCompletionSource();
            ServiceErrorCodeAdaptor.Instance.SetTaskByServiceErrorCode(failed, new Code { StatusCode = 10205, ErrorReason = "too often" }, null);
            Assert.Equal((10205, "10205: too often"), (((ApiException)failed.Task.Exception).StatusCode, failed.Task.Exception.Message));
        }

        [Fact]
        public void Utilities_check_strings_and_permissions_and_give_the_inner_binder()
        {
            // StringUtil.IsNull treats both null and "" as null. The permission checks follow the
            // constructor's grants, and background detection follows PhoneDevice.InForeground.
            Assert.Equal((true, true, false), (StringUtil.IsNull(null), StringUtil.IsNull(""), StringUtil.IsNull("x")));
            Assert.True(PermissionUtil.IsLocationPermissionAvailable(context));
            Assert.False(PermissionUtil.IsGeofencePermissionAvailable(context));
            Assert.False(PermissionUtil.IsPermissionAvailable(context, "android.permission.CAMERA"));
            Assert.False(PermissionUtil.CanAccessMockLocation("ro.salon.app", context));
            Assert.False(PermissionUtil.IsAppIsInBackground(context));
            PhoneDevice.InForeground = false;
            Assert.True(PermissionUtil.IsAppIsInBackground(context));

            // GetBinder gives an InnerBinder, and a new LocationNaming is backed by a Java object
            // with a non-zero handle.
            Assert.IsType<InnerBinder>(InnerBinder.GetInnerBinder().GetBinder("binder"));
            Assert.NotEqual(IntPtr.Zero, new LocationNaming().Handle);
        }

        [Fact]
        public async Task A_null_argument_goes_to_Java_as_a_null_handle()
        {
            // The null notification reaches Java as a null handle. The library rejects it with
            // status 2, formatted "code: reason" like the adaptor's failures.
            var failed = await Assert.ThrowsAsync<ApiException>(() => client.EnableBackgroundLocationAsync(1, null));
            Assert.Equal("2: notification is null", failed.Message);
        }
    }
}

// Stand-in for HMS Core on the phone (no Android here): the Java side of the location kit (com/galvorio/hms/location),
// computed from the phone: its location (or the mock one in mock mode), its location switch and the app's permissions.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using Android.App;
using Android.Content;
using Android.OS;
using Galvorio.Hms.Common;
using Phone;
using Codes = Galvorio.Hms.Common.Api.CommonStatusCodes;
using Fix = Android.Locations.Location;

namespace HmsCore
{
    /// <summary>What the kit's calls share: failures as ApiException, the app's permissions, the log, the places of addresses.</summary>
    static class Kit
    {
        public const string Fine = "android.permission.ACCESS_FINE_LOCATION", Coarse = "android.permission.ACCESS_COARSE_LOCATION",
            Background = "android.permission.ACCESS_BACKGROUND_LOCATION", Mock = "android.permission.ACCESS_MOCK_LOCATION";

        static readonly (string City, double Latitude, double Longitude)[] places =
        {
            ("București", 44.4268, 26.1025), ("Cluj-Napoca", 46.7712, 23.6236), ("Iași", 47.1585, 27.6014),
            ("Timișoara", 45.7489, 21.2087), ("Constanța", 44.1598, 28.6348), ("Brașov", 45.6427, 25.5887)
        };
        static string logPath;

        public static bool LocationPermitted => PhoneDevice.HasPermission(Fine) || PhoneDevice.HasPermission(Coarse);

        /// <summary>
        /// A null argument raises a plain Java.Lang.Exception whose message merely begins with
        /// "java.lang.NullPointerException", not an actual Java.Lang.NullPointerException. So a
        /// catch for Java.Lang.NullPointerException, or a Java catch for NullPointerException, does
        /// not take it, and only the message text marks it.
        /// </summary>
        public static Java.Lang.Exception Null(string what) => new Java.Lang.Exception("java.lang.NullPointerException: " + what + " is null");

        public static void Require(bool condition, int code, string message)
        {
            if (!condition)
                throw new ApiException(code, message);
        }

        public static T Arg<T>(T value, string name) where T : class
        {
            Require(value != null, Codes.DeveloperError, name + " is null");
            return value;
        }

        /// <summary>The task of a call: done with the call's result, or failed with the ApiException it raised.</summary>
        public static Task Run(string name, Func<object> call, bool needsLocation = false)
        {
            Log("location." + name);
            try
            {
                Require(!needsLocation || LocationPermitted, Codes.PermissionDenied, "the app may not use the location");
                return Task.Done(call());
            }
            catch (ApiException e)
            {
                Log("location." + name + " failed: " + e.Message);
                return Task.Done(null, e);
            }
        }

        /// <summary>The folder of the kit's log (location.log: a line per call), once a log configuration set it.</summary>
        public static string LogPath
        {
            set { lock (places) logPath = value; }
        }

        static void Log(string line)
        {
            lock (places)
                if (logPath != null)
                {
                    Directory.CreateDirectory(logPath);
                    File.AppendAllText(Path.Combine(logPath, "location.log"), $"{DateTime.Now:HH:mm:ss.fff} {line}\n");
                }
        }

        /// <summary>The fix with the address of the nearest known place within 30 km; null without a fix.</summary>
        public static HWLocation Address(double[] fix)
        {
            if (fix == null)
                return null;
            var location = new HWLocation { Latitude = fix[0], Longitude = fix[1] };
            var place = places.MinBy(p => Km(p.Latitude, p.Longitude, fix));
            if (Km(place.Latitude, place.Longitude, fix) <= 30)
                (location.City, location.CountryName) = (place.City, "România");
            return location;
        }

        static double Km(double latitude, double longitude, double[] fix)
        {
            var x = (fix[1] - longitude) * Math.Cos((fix[0] + latitude) * Math.PI / 360);
            var y = fix[0] - latitude;
            return 111.2 * Math.Sqrt(x * x + y * y);
        }
    }

    [Jni("com/galvorio/hms/location/FusedLocationProviderClient")]
    class FusedLocationProviderClient : JavaObject
    {
        /// <summary>Requested updates: to a callback (on its looper, or at once without one) or a PendingIntent.</summary>
        class Request
        {
            public object Target;
            public Looper Looper;
            public int Left;
            public double[] Sent;
            public bool? Available;
        }

        readonly List<Request> requests = new List<Request>();
        Context context;
        bool mockMode;
        double[] mock;
        int backgroundId;

        [Jni("<init>.(Landroid/app/Activity;)V")]
        void Init(Activity activity) => context = activity ?? throw Kit.Null("activity");

        [Jni("<init>.(Landroid/content/Context;)V")]
        void Init(Context context) => this.context = context ?? throw Kit.Null("context");

        /// <summary>The current fix: the mock location in mock mode, else the phone's while its location is on.</summary>
        double[] Current => mockMode ? mock : PhoneDevice.LocationEnabled ? PhoneDevice.Location : null;

        Fix Last => Current is double[] fix ? new Fix(mockMode ? "mock" : "fused") { Latitude = fix[0], Longitude = fix[1] } : null;

        Request[] Requests
        {
            get { lock (requests) return requests.ToArray(); }
        }

        [Jni("getLastLocation.()Lcom/galvorio/hmf/tasks/Task;")]
        Task GetLastLocation() => Kit.Run("getLastLocation", () => Last, true);

        [Jni("getLocationAvailability.()Lcom/galvorio/hmf/tasks/Task;")]
        Task GetLocationAvailability() => Kit.Run("getLocationAvailability", () => new LocationAvailability(Current != null), true);

        [Jni("getLastLocationWithAddress.(Lcom/galvorio/hms/location/LocationRequest;)Lcom/galvorio/hmf/tasks/Task;")]
        Task GetLastLocationWithAddress(LocationRequest request) => Kit.Run("getLastLocationWithAddress", () =>
        {
            Kit.Arg(request, "request");
            return Kit.Address(Current);
        }, true);

        /// <summary>The device's own fix (not the mock one), placed without the network.</summary>
        [Jni("getOfflineLocation.(Lcom/galvorio/hms/support/api/entity/location/offlinelocation/OfflineLocationRequest;)Lcom/galvorio/hmf/tasks/Task;")]
        Task GetOfflineLocation(OfflineLocationRequest request) => Kit.Run("getOfflineLocation", () =>
        {
            Kit.Arg(request, "request");
            return Kit.Address(PhoneDevice.LocationEnabled ? PhoneDevice.Location : null);
        }, true);

        [Jni("requestLocationUpdates.(Lcom/galvorio/hms/location/LocationRequest;Lcom/galvorio/hms/location/LocationCallback;Landroid/os/Looper;)Lcom/galvorio/hmf/tasks/Task;")]
        Task RequestLocationUpdates(LocationRequest request, LocationCallback callback, Looper looper) =>
            Add("requestLocationUpdates", request, callback, looper);

        [Jni("requestLocationUpdatesEx.(Lcom/galvorio/hms/location/LocationRequest;Lcom/galvorio/hms/location/LocationCallback;Landroid/os/Looper;)Lcom/galvorio/hmf/tasks/Task;")]
        Task RequestLocationUpdatesEx(LocationRequest request, LocationCallback callback, Looper looper) =>
            Add("requestLocationUpdatesEx", request, callback, looper);

        [Jni("requestLocationUpdates.(Lcom/galvorio/hms/location/LocationRequest;Landroid/app/PendingIntent;)Lcom/galvorio/hmf/tasks/Task;")]
        Task RequestLocationUpdates(LocationRequest request, PendingIntent intent) => Add("requestLocationUpdates", request, intent, null);

        /// <summary>Replaces the target's request; the current fix is delivered at once.</summary>
        Task Add(string name, LocationRequest request, object target, Looper looper) => Kit.Run(name, () =>
        {
            var added = new Request { Target = Kit.Arg(target, "callback"), Looper = looper, Left = Kit.Arg(request, "request").NumUpdates };
            lock (requests)
            {
                requests.RemoveAll(r => r.Target == target);
                requests.Add(added);
            }
            Deliver(added);
            return null;
        }, true);

        [Jni("removeLocationUpdates.(Lcom/galvorio/hms/location/LocationCallback;)Lcom/galvorio/hmf/tasks/Task;")]
        Task RemoveLocationUpdates(LocationCallback callback) => Remove(callback);

        [Jni("removeLocationUpdates.(Landroid/app/PendingIntent;)Lcom/galvorio/hmf/tasks/Task;")]
        Task RemoveLocationUpdates(PendingIntent intent) => Remove(intent);

        Task Remove(object target) => Kit.Run("removeLocationUpdates", () =>
        {
            Kit.Arg(target, "callback");
            lock (requests)
                requests.RemoveAll(r => r.Target == target);
            return null;
        });

        /// <summary>Delivers to every request what it has not had yet.</summary>
        [Jni("flushLocations.()Lcom/galvorio/hmf/tasks/Task;")]
        Task FlushLocations() => Kit.Run("flushLocations", () =>
        {
            foreach (var request in Requests)
                Deliver(request);
            return null;
        });

        /// <summary>Sends the fix if it differs from the one sent last (callbacks also hear of a change of availability).</summary>
        void Deliver(Request request)
        {
            var fix = Current;
            var changed = request.Available != (fix != null);
            var fresh = fix != null && (request.Sent == null || !request.Sent.SequenceEqual(fix));
            request.Available = fix != null;
            if (fresh)
            {
                request.Sent = (double[])fix.Clone();
                if (--request.Left <= 0)
                    lock (requests)
                        requests.Remove(request);
            }
            var result = fresh ? new LocationResult(Last) : null;
            if (request.Target is PendingIntent intent)
            {
                if (fresh)
                    intent.Send(context, Result.Ok, result.ToIntent());
                return;
            }
            void Send()
            {
                if (changed)
                    Jvm.Call(request.Target, "onLocationAvailability.(Lcom/galvorio/hms/location/LocationAvailability;)V", new LocationAvailability(fix != null));
                if (fresh)
                    Jvm.Call(request.Target, "onLocationResult.(Lcom/galvorio/hms/location/LocationResult;)V", result);
            }
            if (request.Looper == null)
                Send();
            else
                request.Looper.Post(Send);
        }

        /// <summary>Mock mode needs the phone to let the app mock locations.</summary>
        [Jni("setMockMode.(Z)Lcom/galvorio/hmf/tasks/Task;")]
        Task SetMockMode(bool on) => Kit.Run("setMockMode", () =>
        {
            Kit.Require(!on || PhoneDevice.HasPermission(Kit.Mock), Codes.PermissionDenied, "the app may not mock locations");
            mockMode = on;
            return null;
        });

        /// <summary>The mock location in mock mode; requests get it at once.</summary>
        [Jni("setMockLocation.(Landroid/location/Location;)Lcom/galvorio/hmf/tasks/Task;")]
        Task SetMockLocation(Fix location) => Kit.Run("setMockLocation", () =>
        {
            Kit.Require(mockMode, Codes.DeveloperError, "mock mode is off");
            mock = new[] { Kit.Arg(location, "location").Latitude, location.Longitude };
            foreach (var request in Requests)
                Deliver(request);
            return null;
        });

        /// <summary>Location in the background runs as a foreground service: the phone shows its notification.</summary>
        [Jni("enableBackgroundLocation.(ILandroid/app/Notification;)Lcom/galvorio/hmf/tasks/Task;")]
        Task EnableBackgroundLocation(int id, Notification notification) => Kit.Run("enableBackgroundLocation", () =>
        {
            Kit.Arg(notification, "notification");
            backgroundId = id;
            PhoneDevice.Show($"[notification {id}] {notification.Title}: {notification.Text}");
            return null;
        }, true);

        [Jni("disableBackgroundLocation.()Lcom/galvorio/hmf/tasks/Task;")]
        Task DisableBackgroundLocation() => Kit.Run("disableBackgroundLocation", () =>
        {
            if (backgroundId != 0)
                PhoneDevice.Show($"[notification {backgroundId}] removed");
            backgroundId = 0;
            return null;
        });
    }

    [Jni("com/galvorio/hms/location/LocationCallback")]
    class LocationCallback : JavaObject
    {
        [Jni("onLocationResult.(Lcom/galvorio/hms/location/LocationResult;)V")]
        void OnLocationResult(LocationResult result) { }

        [Jni("onLocationAvailability.(Lcom/galvorio/hms/location/LocationAvailability;)V")]
        void OnLocationAvailability(LocationAvailability availability) { }
    }

    [Jni("com/galvorio/hms/location/LocationRequest")]
    class LocationRequest : JavaObject
    {
        public int NumUpdates = int.MaxValue;

        [Jni("setNumUpdates.(I)Lcom/galvorio/hms/location/LocationRequest;")]
        LocationRequest SetNumUpdates(int count)
        {
            // A count of zero or below raises a plain Java.Lang.Exception whose message merely
            // begins with "java.lang.IllegalArgumentException", not an actual
            // Java.Lang.IllegalArgumentException. So a catch for that type, in C# or in Java, does
            // not take it.
            NumUpdates = count > 0 ? count : throw new Java.Lang.Exception("java.lang.IllegalArgumentException: numUpdates must be positive");
            return this;
        }

        [Jni("getNumUpdates.()I")]
        int GetNumUpdates() => NumUpdates;
    }

    [Jni("com/galvorio/hms/location/LocationResult")]
    class LocationResult : JavaObject
    {
        const string Extra = "com.galvorio.hms.location.EXTRA_LOCATION_RESULT";
        readonly Fix location;

        public LocationResult(Fix location) { this.location = location; }

        [Jni("getLastLocation.()Landroid/location/Location;")]
        Fix GetLastLocation() => location;

        /// <summary>The intent a PendingIntent is sent with: the result as its parcelable extra.</summary>
        public Intent ToIntent() => new Intent().PutExtra(Extra, Jvm.GetObject<IParcelable>(Jvm.HandleOf(this)));

        [Jni("extractResult.(Landroid/content/Intent;)Lcom/galvorio/hms/location/LocationResult;")]
        static object ExtractResult(Intent intent) => intent?.GetParcelableExtra(Extra) is Java.Lang.Object extra ? Jvm.Resolve(extra.Handle) : null;
    }

    [Jni("com/galvorio/hms/location/LocationAvailability")]
    class LocationAvailability : JavaObject
    {
        readonly bool available;

        public LocationAvailability(bool available) { this.available = available; }

        [Jni("isLocationAvailable.()Z")]
        bool IsLocationAvailable() => available;
    }

    [Jni("com/galvorio/hms/location/HWLocation")]
    class HWLocation : JavaObject
    {
        public double Latitude, Longitude;
        public string City, CountryName;

        [Jni("getLatitude.()D")]
        double GetLatitude() => Latitude;

        [Jni("getLongitude.()D")]
        double GetLongitude() => Longitude;

        [Jni("getCity.()Ljava/lang/String;")]
        string GetCity() => City;

        [Jni("getCountryName.()Ljava/lang/String;")]
        string GetCountryName() => CountryName;
    }

    [Jni("com/galvorio/hms/location/SettingsClient")]
    class SettingsClient : JavaObject
    {
        [Jni("<init>.(Landroid/app/Activity;)V")]
        void Init(Activity activity) => _ = activity ?? throw Kit.Null("activity");

        [Jni("<init>.(Landroid/content/Context;)V")]
        void Init(Context context) => _ = context ?? throw Kit.Null("context");

        /// <summary>Requests for the location need the phone's location on and the app allowed to use it.</summary>
        [Jni("checkLocationSettings.(Lcom/galvorio/hms/location/LocationSettingsRequest;)Lcom/galvorio/hmf/tasks/Task;")]
        Task CheckLocationSettings(LocationSettingsRequest request) => Kit.Run("checkLocationSettings", () =>
        {
            Kit.Require(Kit.Arg(request, "request").Requests.Count == 0 || PhoneDevice.LocationEnabled && Kit.LocationPermitted,
                Codes.ResolutionRequired, "the location is off or the app may not use it");
            return new LocationSettingsResponse();
        });

        [Jni("setLogConfig.(Lcom/galvorio/hms/location/LogConfig;)Lcom/galvorio/hmf/tasks/Task;")]
        Task SetLogConfig(LogConfig config) => Kit.Run("setLogConfig", () =>
        {
            Kit.Require(!string.IsNullOrEmpty(Kit.Arg(config, "config").Path), Codes.DeveloperError, "the log path is empty");
            Kit.LogPath = config.Path;
            return null;
        });
    }

    [Jni("com/galvorio/hms/location/LocationSettingsRequest")]
    class LocationSettingsRequest : JavaObject
    {
        public readonly List<LocationRequest> Requests = new List<LocationRequest>();
    }

    [Jni("com/galvorio/hms/location/LocationSettingsRequest$Builder")]
    class LocationSettingsRequestBuilder : JavaObject
    {
        readonly LocationSettingsRequest request = new LocationSettingsRequest();

        [Jni("addLocationRequest.(Lcom/galvorio/hms/location/LocationRequest;)Lcom/galvorio/hms/location/LocationSettingsRequest$Builder;")]
        LocationSettingsRequestBuilder AddLocationRequest(LocationRequest locationRequest)
        {
            request.Requests.Add(locationRequest ?? throw Kit.Null("request"));
            return this;
        }

        [Jni("build.()Lcom/galvorio/hms/location/LocationSettingsRequest;")]
        LocationSettingsRequest Build() => request;
    }

    [Jni("com/galvorio/hms/location/LocationSettingsResponse")]
    class LocationSettingsResponse : JavaObject
    {
    }

    [Jni("com/galvorio/hms/location/LogConfig")]
    class LogConfig : JavaObject
    {
        public string Path;

        [Jni("setLogPath.(Ljava/lang/String;)Lcom/galvorio/hms/location/LogConfig;")]
        LogConfig SetLogPath(string path)
        {
            Path = path;
            return this;
        }

        [Jni("getLogPath.()Ljava/lang/String;")]
        string GetLogPath() => Path;
    }

    /// <summary>One activity identification service per context.</summary>
    [Jni("com/galvorio/hms/location/ActivityIdentification")]
    class ActivityIdentification : JavaObject
    {
        static readonly ConditionalWeakTable<Context, ActivityIdentificationService> services = new ConditionalWeakTable<Context, ActivityIdentificationService>();

        [Jni("getService.(Landroid/app/Activity;)Lcom/galvorio/hms/location/ActivityIdentificationService;")]
        static ActivityIdentificationService GetService(Activity activity) => GetService((Context)activity);

        [Jni("getService.(Landroid/content/Context;)Lcom/galvorio/hms/location/ActivityIdentificationService;")]
        static ActivityIdentificationService GetService(Context context) =>
            services.GetValue(context ?? throw Kit.Null("context"), c => new ActivityIdentificationService());
    }

    [Jni("com/galvorio/hms/location/ActivityIdentificationService")]
    class ActivityIdentificationService : JavaObject
    {
    }

    [Jni("com/galvorio/hms/common/api/CommonStatusCodes")]
    class CommonStatusCodes : JavaObject
    {
        [Jni("getStatusCodeString.(I)Ljava/lang/String;")]
        public static string GetStatusCodeString(int code) => code switch
        {
            Codes.Success => "SUCCESS: the call succeeded",
            Codes.Error => "ERROR: the service failed",
            Codes.DeveloperError => "DEVELOPER_ERROR: an argument of the call is not valid",
            Codes.ResolutionRequired => "RESOLUTION_REQUIRED: the user must change a setting first",
            Codes.PermissionDenied => "PERMISSION_DENIED: the app lacks a permission the call needs",
            _ => "unknown status code " + code
        };
    }

    [Jni("com/galvorio/hms/location/GeofenceErrorCodes")]
    class GeofenceErrorCodes : CommonStatusCodes
    {
        [Jni("getErrorMessage.(I)Ljava/lang/String;")]
        static string GetErrorMessage(int code) => code switch
        {
            10200 => "GEOFENCE_UNAVAILABLE: the geofence service is not available",
            10201 => "GEOFENCE_NUMBER_OVER_LIMIT: the app has too many geofences",
            10202 => "GEOFENCE_PENDINGINTENT_OVER_LIMIT: the app has too many geofence PendingIntents",
            10204 => "GEOFENCE_INSUFFICIENT_PERMISSION: the app may not use the location in the background",
            10205 => "GEOFENCE_REQUEST_TOO_OFTEN: geofences are requested too often",
            _ => GetStatusCodeString(code)
        };
    }
}

/*
 * Runs the salon's web API as a separate dotnet process on a free loopback port, and starts the
 * app on the phone driver against it. A Backend is built first, optionally editing a copy of the
 * seed data, and publishes its service address in BRIMELIO_SERVICE_URI. PhoneSession.Start sets
 * that variable again for the backend it is given, clears app and device state, applies defaults
 * and then the test's device edits, and starts the driver. SignedIn writes a settings file so a
 * start resumes an account, and Quiet clears whatever would greet the customer at start.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Net.Sockets;
using System.Reflection;
using System.Text;
using System.Text.Json.Nodes;
using System.Threading;
using Brimelio.MobileApp.Beauty;
using Brimelio.MobileApp.Beauty.Models;
using Phone;
using Xunit;

namespace Brimelio.Tests.Phone
{
    /// <summary>
    /// Tests in this collection share static device and app state, so xUnit runs them one at a time
    /// and not alongside other collections.
    /// </summary>
    [CollectionDefinition("phone", DisableParallelization = true)]
    public class PhoneCollection
    {
    }

    /// <summary>
    /// The salon's web API stand-in on a free local port, seeded from its data file as the test edits it.
    /// </summary>
    public class Backend : IDisposable
    {
        /// <summary>
        /// The server process, killed together with its children on Dispose.
        /// </summary>
        readonly Process process;
        public string Address { get; }
        public string ServiceUri => Address + "/Brimelio.MobileApp.DataService";
        /// <summary>
        /// The server's standard output, appended line by line from the output event's thread,
        /// hence the locks.
        /// </summary>
        public StringBuilder Console { get; } = new StringBuilder();

        public Backend(Action<JsonObject> edit = null)
        {
            var root = new DirectoryInfo(AppContext.BaseDirectory);
            // Climbs from the test binaries to the folder holding the solution file, so the tests
            // must run below it.
            while (!File.Exists(Path.Combine(root.FullName, "Brimelio.sln")))
                root = root.Parent;
            // Of every BackendServer.dll under the stub's bin folders, the most recently written
            // one is used.
            var server = Directory.GetFiles(Path.Combine(root.FullName, "stubs/BackendServer/bin"), "BackendServer.dll", SearchOption.AllDirectories)
                .OrderByDescending(File.GetLastWriteTimeUtc).First();
            // Each backend gets a unique temp file, so each instance's edited seed stays separate.
            var seed = Path.Combine(Path.GetTempPath(), "seed-" + Guid.NewGuid().ToString("N") + ".json");
            var data = JsonNode.Parse(File.ReadAllText(Path.Combine(Path.GetDirectoryName(server), "seed.json"))).AsObject();
            edit?.Invoke(data);
            File.WriteAllText(seed, data.ToJsonString());
            // Port 0 lets the OS pick a free port, and the listener is stopped so the server can
            // bind it.
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            var port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            Address = "http://127.0.0.1:" + port;
            // The paths are quoted, so spaces in the dll or temp path survive.
            process = Process.Start(new ProcessStartInfo("dotnet", $"\"{server}\" --urls {Address} --seed \"{seed}\"")
            {
                RedirectStandardOutput = true,
                RedirectStandardError = true,
                UseShellExecute = false
            });
            process.OutputDataReceived += (s, e) => { lock (Console) Console.AppendLine(e.Data); };
            process.BeginOutputReadLine();
            using var client = new HttpClient();
            // Polls up to 100 times, 200 ms apart, for about twenty seconds. Any HTTP answer
            // counts as up, even an error status, since only a failed connection throws. After the
            // last try the constructor returns anyway.
            for (var i = 0; i < 100; i++)
            {
                try
                {
                    client.GetAsync(Address).Wait();
                    break;
                }
                catch (AggregateException)
                {
                    Thread.Sleep(200);
                }
            }
            // Start sets the same variable from the backend it is given, so the most recently
            // built backend is not necessarily the one in use.
            Environment.SetEnvironmentVariable("BRIMELIO_SERVICE_URI", ServiceUri);
        }

        /// <summary>The body of an authorised GET of the API, as the app's client sends it.</summary>
        public string Get(string query)
        {
            // Sends Basic authorisation as the app's client does. A non-success status throws from
            // GetStringAsync, which surfaces through .Result as an AggregateException.
            using var client = new HttpClient();
            client.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Basic",
                Convert.ToBase64String(Encoding.UTF8.GetBytes("webapi.samplesalons:<password>")));
            return client.GetStringAsync(ServiceUri + query).Result;
        }

        public string Printed()
        {
            // Copies the output under the same lock the output handler takes.
            lock (Console) return Console.ToString();
        }

        public void Dispose()
        {
            // Kill(true) ends the whole process tree.
            process.Kill(true);
        }
    }

    /// <summary>
    /// Starts the app from MainActivity on the stand-in phone, as a fresh process would.
    /// </summary>
    public static class PhoneSession
    {
        /// <summary>
        /// Granted before the start unless grantAll is false.
        /// </summary>
        static readonly string[] AllPermissions =
        {
            "android.permission.POST_NOTIFICATIONS", "android.permission.READ_CONTACTS", "android.permission.ACCESS_FINE_LOCATION",
            "android.permission.READ_EXTERNAL_STORAGE", "android.permission.CAMERA"
        };

        /// <summary>
        /// A phone whose user already allowed every permission, with a new storage folder unless one is given.
        /// </summary>
        public const string CustomerKey = "c1000000-0000-4000-8000-000000000001";

        /// <summary>
        /// Resets what a previous start left in statics: the current user, the unread flag and the
        /// settings singleton. The singleton's private instance field is cleared by reflection, so
        /// settings come from the new storage folder.
        /// </summary>
        public static PhoneDriver Start(Backend backend, string storage = null, bool grantAll = true, Action device = null)
        {
            Environment.SetEnvironmentVariable("BRIMELIO_SERVICE_URI", backend.ServiceUri);
            Static.CurrentUser = null;
            App.LastUnreadMessageShowed = false;
            typeof(LocalApplicationSettings).GetField("instance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
            PhoneDevice.StorageFolder = storage ?? NewStorage();
            PhoneDevice.Permissions.Clear();
            if (grantAll)
                foreach (var permission in AllPermissions)
                    PhoneDevice.Permissions[permission] = true;
            // This is the location the menu tests expect to find in the page addresses.
            PhoneDevice.Location = new[] { 44.4268, 26.1025 };
            PhoneDevice.LocationEnabled = true;
            PhoneDevice.StoreVersion = null;
            PhoneDevice.InstalledPackages.Clear();
            PhoneDevice.AddressBook.Clear();
            // The device callback runs after every default, so it can override any of them.
            device?.Invoke();
            // Pops leftover popups without animation, blocking on each, so no dialog from an
            // earlier test covers the new start.
            while (Rg.Plugins.Popup.Services.PopupNavigation.Instance.PopupStack.Count > 0)
                Rg.Plugins.Popup.Services.PopupNavigation.Instance.PopAsync(false).Wait();
            var phone = new PhoneDriver();
            phone.Start();
            return phone;
        }

        /// <summary>
        /// Every WaitFor in the phone tests uses this limit.
        /// </summary>
        public static readonly TimeSpan Wait = TimeSpan.FromSeconds(15);

        /// <summary>A storage folder no start has used yet.</summary>
        public static string NewStorage() => Path.Combine(Path.GetTempPath(), "phone-" + Guid.NewGuid().ToString("N"));

        /// <summary>
        /// A storage folder of a phone on which the account was signed in before.
        /// </summary>
        public static string SignedIn(string keyCode, string contactKey, bool firstRun = false)
        {
            // firstRun is stored as "1" or "0". currentVersion "1.0.0" is the version the
            // permissions test finds stored after its pages.
            var storage = NewStorage();
            Directory.CreateDirectory(storage);
            File.WriteAllText(Path.Combine(storage, "settings.json"), new JsonObject
            {
                ["keyCode_key"] = keyCode,
                ["contactKey_key"] = contactKey,
                ["isFirstRunK_key"] = firstRun ? "1" : "0",
                ["currentVersion_key"] = "1.0.0"
            }.ToJsonString());
            return storage;
        }

        /// <summary>
        /// Nothing waits for the customer at the start: survey and messages read, visits rated, no contest chances.
        /// </summary>
        public static void Quiet(JsonObject seed)
        {
            // The seed must hold these lists and at least one contact, or the indexing throws.
            foreach (var list in new[] { "Surveys", "Messages" })
                foreach (var item in seed[list].AsArray())
                    item["IsRead"] = true;
            foreach (var visit in seed["Visits"].AsArray())
                visit["IsEvaluated"] = true;
            seed["Contacts"][0]["LastTransactionChances"] = 0;
        }
    }
}

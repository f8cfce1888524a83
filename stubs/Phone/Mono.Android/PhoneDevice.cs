// Stand-in for the phone itself (no Android here): the device's data, its main thread, the dialogs
// it shows and what it shows of other apps. Not part of Mono.Android's API; the phone's own parts
// (activities, Essentials, platform services, launcher) share it.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace Phone
{
    /// <summary>A dialog the phone shows (alert, action sheet, permission request) until the user taps one of its buttons.</summary>
    public class PhoneDialog
    {
        public string Title { get; set; }
        public string Message { get; set; }
        public string[] Buttons { get; set; }
        internal TaskCompletionSource<string> Answer { get; } = new TaskCompletionSource<string>(TaskCreationOptions.RunContinuationsAsynchronously);
    }

    /// <summary>One contact of the phone's address book.</summary>
    public class PhoneBookEntry
    {
        public string Name { get; set; }
        public string Number { get; set; }
    }

    public static class PhoneDevice
    {
        static readonly object sync = new object();

        /// <summary>Folder of the app's files and settings; kept across starts.</summary>
        public static string StorageFolder { get; set; } = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "phone-storage");
        /// <summary>Folder whose pictures the gallery offers.</summary>
        public static string GalleryFolder { get; set; }
        /// <summary>The device's location; null when it has no fix.</summary>
        public static double[] Location { get; set; }
        public static bool LocationEnabled { get; set; } = true;
        public static List<PhoneBookEntry> AddressBook { get; } = new List<PhoneBookEntry>();
        public static HashSet<string> InstalledPackages { get; } = new HashSet<string>();
        /// <summary>Version name of the installed app (from its manifest) and the store's latest one.</summary>
        public static string AppVersion { get; set; } = "1.0.0";
        /// <summary>Package name and label of the installed app (from its manifest).</summary>
        public static string PackageName { get; set; }
        public static string AppLabel { get; set; }
        public static string StoreVersion { get; set; }
        public static string Model { get; set; } = "Stand-in phone";
        public static string OSVersion { get; set; } = "13";
        /// <summary>Android permission name -> granted (true) or refused (false); missing = not asked yet.</summary>
        public static Dictionary<string, bool> Permissions { get; } = new Dictionary<string, bool>();
        /// <summary>Whether the app is in the foreground.</summary>
        public static bool InForeground { get; set; }

        /// <summary>The app's main (UI) thread.</summary>
        public static MainThread MainThread { get; private set; } = new MainThread();

        /// <summary>What the phone shows of other apps and services, in order (browser, maps, store, badge, ...).</summary>
        public static List<string> Journal { get; } = new List<string>();
        public static event Action Closed;

        static readonly List<PhoneDialog> dialogs = new List<PhoneDialog>();

        /// <summary>Open dialogs, the newest last.</summary>
        public static IReadOnlyList<PhoneDialog> Dialogs { get { lock (sync) return dialogs.ToList(); } }

        public static void Show(string what)
        {
            lock (sync) Journal.Add(what);
        }

        /// <summary>Shows a dialog and completes with the text of the button the user taps.</summary>
        public static Task<string> ShowDialog(string title, string message, params string[] buttons)
        {
            var dialog = new PhoneDialog { Title = title, Message = message, Buttons = buttons.Where(x => !string.IsNullOrEmpty(x)).ToArray() };
            lock (sync) dialogs.Add(dialog);
            return dialog.Answer.Task;
        }

        /// <summary>Taps a button of the newest dialog; false when no open dialog has it.</summary>
        public static bool Answer(string button)
        {
            PhoneDialog dialog;
            lock (sync)
            {
                dialog = dialogs.LastOrDefault();
                if (dialog == null || !dialog.Buttons.Contains(button))
                    return false;
                dialogs.Remove(dialog);
            }
            dialog.Answer.SetResult(button);
            return true;
        }

        /// <summary>Permission dialog as Android shows it: a decided permission is not asked again.</summary>
        public static async Task<bool> RequestPermission(string permission, string text)
        {
            lock (sync)
                if (Permissions.TryGetValue(permission, out var decided))
                    return decided;
            var answer = await ShowDialog("Permisiune", text, "Allow", "Deny");
            lock (sync)
            {
                Permissions[permission] = answer == "Allow";
                System.IO.Directory.CreateDirectory(StorageFolder);
                System.IO.File.WriteAllText(PermissionsFile, System.Text.Json.JsonSerializer.Serialize(Permissions));
            }
            return answer == "Allow";
        }

        static string PermissionsFile => System.IO.Path.Combine(StorageFolder, "permissions.json");

        /// <summary>The answers the user gave on this phone before, kept in its storage folder; they stand over the settings' ones.</summary>
        public static void LoadPermissions()
        {
            lock (sync)
                if (System.IO.File.Exists(PermissionsFile))
                    foreach (var answer in System.Text.Json.JsonSerializer.Deserialize<Dictionary<string, bool>>(System.IO.File.ReadAllText(PermissionsFile)))
                        Permissions[answer.Key] = answer.Value;
        }

        public static bool HasPermission(string permission)
        {
            lock (sync) return Permissions.TryGetValue(permission, out var granted) && granted;
        }

        /// <summary>The app asked to be closed.</summary>
        public static void Close()
        {
            Show("[app] closed");
            Closed?.Invoke();
        }

        /// <summary>Forgets the running app's state (dialogs, journal, main thread) before a new start; device data stay.</summary>
        public static void Reset()
        {
            lock (sync)
            {
                dialogs.Clear();
                Journal.Clear();
            }
            MainThread.Stop();
            MainThread = new MainThread();
        }
    }

    /// <summary>The main thread: one thread running posted work in order, with a synchronization context so awaits come back to it.</summary>
    public class MainThread : SynchronizationContext
    {
        readonly BlockingCollection<Action> queue = new BlockingCollection<Action>();
        readonly Thread thread;
        int busy;

        public MainThread()
        {
            thread = new Thread(Run) { IsBackground = true, Name = "main" };
            thread.Start();
        }

        public bool IsCurrent => Thread.CurrentThread == thread;

        /// <summary>Unhandled exceptions of posted work; the phone reports them as the runtime would.</summary>
        public event Action<Exception> Unhandled;

        void Run()
        {
            SetSynchronizationContext(this);
            foreach (var action in queue.GetConsumingEnumerable())
            {
                try
                {
                    action();
                }
                catch (Exception ex)
                {
                    if (Unhandled == null)
                        Console.Error.WriteLine(ex);
                    else
                        Unhandled(ex);
                }
                finally
                {
                    Interlocked.Decrement(ref busy);
                }
            }
        }

        public void Post(Action action)
        {
            Interlocked.Increment(ref busy);
            if (!queue.IsAddingCompleted)
                queue.Add(action);
        }

        public override void Post(SendOrPostCallback d, object state) => Post(() => d(state));

        public override void Send(SendOrPostCallback d, object state)
        {
            if (IsCurrent)
                d(state);
            else
                Invoke(() => d(state)).GetAwaiter().GetResult();
        }

        public override SynchronizationContext CreateCopy() => this;

        /// <summary>Runs the function on the main thread and completes with its result.</summary>
        public Task<T> Invoke<T>(Func<T> func)
        {
            var done = new TaskCompletionSource<T>(TaskCreationOptions.RunContinuationsAsynchronously);
            Post(() =>
            {
                try { done.SetResult(func()); }
                catch (Exception ex) { done.SetException(ex); }
            });
            return done.Task;
        }

        public Task Invoke(Action action) => Invoke(() => { action(); return true; });

        /// <summary>True while nothing is queued or running.</summary>
        public bool IsIdle => Volatile.Read(ref busy) == 0;

        public void Stop() => queue.CompleteAdding();
    }
}

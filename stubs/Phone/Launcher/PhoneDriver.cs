// Part of the stand-in phone (no Android here): starts the installed app as Android's launcher does (manifest,
// MainLauncher activity, create and resume on the main thread) and lets a user or a test drive it: read the screen,
// tap, type, pick a date, toggle, go back, pick a picture from the gallery, wait for a text.
using System;
using System.Collections.Generic;
using System.Diagnostics.Metrics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Xml.Linq;
using Android.App;
using Android.Content;
using Android.OS;
using Xamarin.Forms;
using Stopwatch = System.Diagnostics.Stopwatch;

namespace Phone
{
    public class PhoneDriver : IDisposable
    {
        static readonly XNamespace android = "http://schemas.android.com/apk/res/android";
        static readonly BindablePropertyKey isFocusedKey = (BindablePropertyKey)typeof(VisualElement).GetField("IsFocusedPropertyKey", BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic)?.GetValue(null);
        int journalSeen, errorsSeen;
        volatile bool closed;
        MainThread mainThread;

        /// <param name="folder">Where the app's assemblies and AndroidManifest.xml are; the launcher's own folder by default.</param>
        public PhoneDriver(string folder = null) => Folder = folder ?? AppContext.BaseDirectory;

        public string Folder { get; }
        /// <summary>From the manifest: the package, version name and label (also PhoneDevice.PackageName, AppVersion, AppLabel).</summary>
        public string PackageName { get; private set; }
        public string VersionName { get; private set; }
        public string Label { get; private set; }
        public Activity Activity { get; private set; }
        /// <summary>The app asked to close (back on its first page, Finish, a crash...).</summary>
        public bool Closed => closed;
        /// <summary>Exceptions that reached the main thread's loop; the screen shows each once as "! crash: ...".</summary>
        public List<Exception> Errors { get; } = new List<Exception>();
        /// <summary>How long the main thread must stay idle, with no HTTP call running, to count as settled.</summary>
        public TimeSpan Quiet { get; set; } = TimeSpan.FromMilliseconds(200);
        /// <summary>The longest a command waits for the app to settle.</summary>
        public TimeSpan SettleTimeout { get; set; } = TimeSpan.FromSeconds(10);

        /// <summary>Reads a device settings file (phone.json) into PhoneDevice.</summary>
        public static void LoadSettings(string path) => PhoneSettings.Load(path);

        public void Start()
        {
            PhoneDevice.Reset();
            mainThread = PhoneDevice.MainThread;
            mainThread.Unhandled += OnUnhandled;
            PhoneDevice.Closed += OnClosed;
            _ = HttpCalls.Running; // starts listening
            ReadManifest();
            // The app's settings live in its storage folder, as Android keeps an app's preferences.
            Directory.CreateDirectory(PhoneDevice.StorageFolder);
            Plugin.Settings.CrossSettings.StorageFolder = PhoneDevice.StorageFolder;
            PhoneDevice.LoadPermissions();
            OneSignalSDK.Xamarin.OneSignal.Reset();
            var type = FindMainLauncher();
            Activity = Run(() =>
            {
                var activity = (Activity)Activator.CreateInstance(type);
                activity.PerformCreate(new Bundle());
                activity.PerformResume();
                return activity;
            });
            PhoneDevice.InForeground = true;
            Settle();
        }

        void OnUnhandled(Exception ex) { lock (Errors) Errors.Add(ex); }
        void OnClosed() => closed = true;

        void ReadManifest()
        {
            var path = new[] { "AndroidManifest.xml", "Properties/AndroidManifest.xml" }.Select(p => Path.Combine(Folder, p)).FirstOrDefault(File.Exists);
            var manifest = path == null ? new XElement("manifest") : XDocument.Load(path).Root;
            PackageName = (string)manifest.Attribute("package");
            VersionName = (string)manifest.Attribute(android + "versionName");
            Label = (string)manifest.Element("application")?.Attribute(android + "label");
            (PhoneDevice.PackageName, PhoneDevice.AppLabel) = (PackageName, Label);
            if (!string.IsNullOrEmpty(VersionName))
                PhoneDevice.AppVersion = VersionName;
        }

        /// <summary>The activity of the folder's assemblies whose [Activity] says MainLauncher = true.</summary>
        Type FindMainLauncher()
        {
            var found = new List<Type>();
            foreach (var file in Directory.GetFiles(Folder, "*.dll"))
            {
                AssemblyName name;
                try { name = AssemblyName.GetAssemblyName(file); }
                catch (BadImageFormatException) { continue; }
                if (new[] { "Mono.Android", "System.", "Microsoft.", "Xamarin.Forms." }.Any(name.Name.StartsWith))
                    continue;
                var assembly = Assembly.Load(name);
                if (!assembly.GetReferencedAssemblies().Any(r => r.Name == "Mono.Android"))
                    continue;
                Type[] types;
                try { types = assembly.GetTypes(); }
                catch (ReflectionTypeLoadException ex) { types = ex.Types.Where(t => t != null).ToArray(); }
                found.AddRange(types.Where(t => typeof(Activity).IsAssignableFrom(t) && !t.IsAbstract && t.GetCustomAttributesData().Any(a =>
                    a.AttributeType.FullName == "Android.App.ActivityAttribute" && a.NamedArguments.Any(n => n.MemberName == "MainLauncher" && Equals(n.TypedValue.Value, true)))));
            }
            if (found.Count != 1)
                throw new InvalidOperationException(found.Count == 0 ? "No activity with [Activity(MainLauncher = true)] in " + Folder : "More than one MainLauncher activity: " + string.Join(", ", found));
            return found[0];
        }

        /// <summary>Runs on the main thread and returns the result; throws when the main thread does not get to it in time.</summary>
        T Run<T>(Func<T> func)
        {
            var task = (mainThread ?? throw new InvalidOperationException("The app has not been started.")).Invoke(func);
            if (!((IAsyncResult)task).AsyncWaitHandle.WaitOne(SettleTimeout + SettleTimeout))
                throw new TimeoutException("The main thread is busy: it did not run the command in " + (SettleTimeout + SettleTimeout));
            return task.GetAwaiter().GetResult();
        }

        ScreenReader Read() => new ScreenReader().Read();

        /// <summary>Runs the user's action on the main thread (what it throws is the app's crash, as on the device), then settles.</summary>
        void Post(Action action) { mainThread.Post(action); Settle(); }

        /// <summary>Waits until the main thread is idle, with no HTTP call running, for Quiet; false when still busy at the timeout.</summary>
        public bool Settle(TimeSpan? timeout = null)
        {
            var clock = Stopwatch.StartNew();
            TimeSpan? quietSince = null;
            while (clock.Elapsed < (timeout ?? SettleTimeout))
            {
                if (!mainThread.IsIdle || HttpCalls.Running > 0)
                    quietSince = null;
                else if ((quietSince ??= clock.Elapsed) + Quiet <= clock.Elapsed)
                    return true;
                Thread.Sleep(10);
            }
            return false;
        }

        /// <summary>The screen as text: what other apps showed and what crashed since the last call, then the dialog, popup or page.</summary>
        public string Screen() => TakeNews() + Run(() => Read().Render());

        /// <summary>Journal lines ("> [browser] ...") and crashes ("! crash: ...") since the last call.</summary>
        public string TakeNews() => News(true);

        string News(bool take)
        {
            var journal = PhoneDevice.Journal.ToArray().Where(line => line != null).ToList();
            var lines = journal.Skip(journalSeen > journal.Count ? 0 : journalSeen).Select(line => "> " + line).ToList();
            lock (Errors)
            {
                lines.AddRange(Errors.Skip(errorsSeen).Select(ex => "! crash: " + ex.GetType().Name + ": " + ex.Message));
                if (take)
                    (journalSeen, errorsSeen) = (journal.Count, Errors.Count);
            }
            return string.Concat(lines.Select(line => line + "\n"));
        }

        /// <summary>Taps the newest dialog's button, else the first visible tappable element with that text (exact, then contained).</summary>
        public void Tap(string text)
        {
            var dialog = PhoneDevice.Dialogs.LastOrDefault();
            if (dialog != null)
                PhoneDevice.Answer(dialog.Buttons.FirstOrDefault(b => Same(b, text)) ?? dialog.Buttons.FirstOrDefault(b => Has(b, text))
                    ?? throw new InvalidOperationException($"The dialog \"{dialog.Title}\" has no button \"{text}\"; it has: {string.Join(", ", dialog.Buttons)}"));
            else
                mainThread.Post(Run(() =>
                {
                    var reader = Read();
                    var node = Find(reader, text, n => n.Tap != null || n.Disabled && n.Kind != "Label", true);
                    return node.Tap ?? throw new InvalidOperationException($"\"{node.Text}\" is disabled.\n" + reader.Render());
                }));
            Settle();
        }

        static bool Same(string a, string b) => string.Equals(a?.Trim(), b?.Trim(), StringComparison.OrdinalIgnoreCase);
        static bool Has(string a, string b) => a != null && a.IndexOf(b.Trim(), StringComparison.OrdinalIgnoreCase) >= 0;

        /// <summary>The node matching text exactly, else containing it ("TEXT #3": the third such); with captions, a label in a Grid
        /// stands for the tappable in its column (the caption under an icon).</summary>
        static ScreenNode Find(ScreenReader reader, string text, Func<ScreenNode, bool> kind, bool captions = false)
        {
            var numbered = System.Text.RegularExpressions.Regex.Match(text, @"^(.*\S)\s+#(\d+)$");
            var (name, nth) = numbered.Success ? (numbered.Groups[1].Value, int.Parse(numbered.Groups[2].Value)) : (text, 1);
            foreach (var match in new Func<string, string, bool>[] { Same, Has })
            {
                var node = reader.Nodes.Where(n => kind(n) && n.Keys.Any(k => match(k, name))).Skip(nth - 1).FirstOrDefault();
                if (node != null)
                    return node;
                foreach (var label in reader.Nodes.Where(n => captions && n.Kind == "Label" && n.Element?.Parent is Grid && match(n.Text, name)))
                {
                    var icon = reader.Nodes.FirstOrDefault(n => n.Tap != null && n.Element?.Parent == label.Element.Parent && Grid.GetColumn(n.Element) == Grid.GetColumn(label.Element));
                    if (icon != null)
                        return icon;
                }
            }
            throw new InvalidOperationException($"Nothing on the screen matches \"{text}\".\n" + reader.Render());
        }

        static void SetFocused(VisualElement element, bool focused) => ((IElementController)element).SetValueFromRenderer(isFocusedKey, focused);

        /// <summary>Picks a date in the DatePicker found by the label before it or its current date.</summary>
        public void SetDate(string field, DateTime date) => Use(field, "Date", node => ((DatePicker)node.Element).Date = date.Date);

        /// <summary>Flips the Switch or CheckBox found by the label before it.</summary>
        public void Toggle(string text) => Use(text, "Switch", node => node.Tap());

        /// <summary>Types into the Entry, Editor or SearchBar found by its placeholder, its text or the label before it; then sends Completed.</summary>
        public void Type(string field, string text) => Use(field, "Field", node => { ((InputView)node.Element).Text = text; node.Completed(); });

        /// <summary>Focuses the element, changes it as the user does, then leaves it.</summary>
        void Use(string name, string kind, Action<ScreenNode> change)
        {
            var node = Run(() => Find(Read(), name, n => n.Kind == kind));
            if (node.Disabled)
                throw new InvalidOperationException($"\"{name}\" is read-only or disabled.");
            Post(() =>
            {
                var element = (VisualElement)node.Element;
                SetFocused(element, true);
                change(node);
                SetFocused(element, false);
            });
        }

        /// <summary>The user scrolls each list on the screen to its end, so its last row appears.</summary>
        public void Scroll() => Post(() =>
        {
            foreach (var list in Read().Lists)
            {
                var rows = (ITemplatedItemsList<Cell>)list.TemplatedItems;
                if (rows.Count > 0)
                    list.SendCellAppearing(rows[rows.Count - 1]);
            }
        });

        /// <summary>The user follows a link in the web page shown; the page may cancel it, else it loads.</summary>
        public void Follow(string url) => Post(() =>
        {
            var web = Read().Nodes.Select(n => n.Element).OfType<WebView>().FirstOrDefault() ?? throw new InvalidOperationException("No web page is shown.");
            var navigating = new WebNavigatingEventArgs(WebNavigationEvent.NewPage, web.Source, url);
            web.SendNavigating(navigating);
            if (navigating.Cancel)
                return;
            web.Source = url;
            web.SendNavigated(new WebNavigatedEventArgs(WebNavigationEvent.NewPage, web.Source, url, WebNavigationResult.Success));
        });

        /// <summary>The user opens a push notification of the app.</summary>
        public void OpenNotification() => Post(() => OneSignalSDK.Xamarin.OneSignal.Default.OpenNotification());

        /// <summary>The phone's back button: cancels the open dialog (its last button), else goes to the activity.</summary>
        public void Back()
        {
            if (PhoneDevice.Dialogs.LastOrDefault() is PhoneDialog dialog && dialog.Buttons.Length > 0)
                Tap(dialog.Buttons.Last());
            else
                Post(() => Activity.OnBackPressed());
        }

        /// <summary>Answers the gallery with a picture (a path, or a file name in PhoneDevice.GalleryFolder), as the activity result Android delivers.</summary>
        public void PickPicture(string file)
        {
            var path = Path.GetFullPath(Path.IsPathRooted(file) || PhoneDevice.GalleryFolder == null ? file : Path.Combine(PhoneDevice.GalleryFolder, file));
            if (!File.Exists(path))
                throw new FileNotFoundException("The gallery has no picture " + file, path);
            const BindingFlags statics = BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.FlattenHierarchy;
            var id = Activity.GetType().GetField("PickImageId", statics)?.GetValue(null) ?? Activity.GetType().GetProperty("PickImageId", statics)?.GetValue(null);
            Post(() => Activity.PerformActivityResult(id as int? ?? 1000, Result.Ok, new Intent { Data = Android.Net.Uri.Parse(path) }));
        }

        /// <summary>Polls the screen until it shows the text (journal lines included, left for the next Screen); returns it, or throws with the last screen.</summary>
        public string WaitFor(string text, TimeSpan timeout)
        {
            var clock = Stopwatch.StartNew();
            while (true)
            {
                Settle(TimeSpan.FromMilliseconds(500));
                var screen = News(false) + Run(() => Read().Render());
                if (Has(screen, text))
                    return screen;
                if (clock.Elapsed > timeout)
                    throw new TimeoutException($"\"{text}\" did not show in {timeout.TotalSeconds:0.#} s. The screen:\n{screen}");
                Thread.Sleep(100);
            }
        }

        /// <summary>The user leaves the app: it is paused and goes to the background.</summary>
        public void Quit()
        {
            if (Activity != null && !closed && PhoneDevice.InForeground)
                Post(() => Activity.PerformPause());
            PhoneDevice.InForeground = false;
        }

        public void Dispose()
        {
            Quit();
            PhoneDevice.Closed -= OnClosed;
            mainThread?.Unhandled -= OnUnhandled;
        }
    }

    /// <summary>How many HTTP requests are running, from the runtime's own http.client.active_requests counter.</summary>
    static class HttpCalls
    {
        static long running;
        static readonly MeterListener listener = new MeterListener { InstrumentPublished = (instrument, l) => { if (instrument.Meter.Name == "System.Net.Http" && instrument.Name == "http.client.active_requests") l.EnableMeasurementEvents(instrument); } };
        static HttpCalls()
        {
            listener.SetMeasurementEventCallback<long>((instrument, delta, tags, state) => Interlocked.Add(ref running, delta));
            listener.Start();
        }
        public static long Running => Interlocked.Read(ref running);
    }
}

// Stand-in for Xamarin.Forms.Platform.Android (headless, no Android here): Forms.SetFlags and Forms.Init, which
// put the phone's platform services, device info, resources and renderers in place as Forms' Android Init does.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using Android.Content;
using Android.OS;
using Phone;
using Xamarin.Forms.Internals;
using Xamarin.Forms.Platform.Android;

namespace Xamarin.Forms
{
    public static class Forms
    {
        static IReadOnlyList<string> s_flags;
        static bool s_flagsSet;
        static MainThread s_hookedThread;

        public static bool IsInitialized { get; private set; }

        public static IReadOnlyList<string> Flags => s_flags ?? (s_flags = new List<string>().AsReadOnly());

        /// <summary>As on Android: only before Init, and only once (a later call is ignored).</summary>
        public static void SetFlags(params string[] flags)
        {
            if (s_flagsSet)
                return;
            if (IsInitialized)
                throw new InvalidOperationException($"{nameof(SetFlags)} must be called before {nameof(Init)}");
            s_flags = (flags ?? new string[0]).ToList().AsReadOnly();
            s_flagsSet = true;
        }

        public static void Init(Context activity, Bundle bundle) => Init(activity, bundle, Assembly.GetCallingAssembly());

        static void Init(Context activity, Bundle bundle, Assembly resourceAssembly)
        {
            if (activity == null)
                throw new ArgumentNullException(nameof(activity));

            if (!IsInitialized)
            {
                Log.Listeners.Add(new DelegateLogListener((category, message) => System.Diagnostics.Trace.WriteLine(message, category)));
                // Assemblies load lazily here; load the head's references so their [assembly: Dependency] and
                // [assembly: ExportRenderer] lines are seen by the scan below, as on the device where the app's
                // assemblies are all there from the start.
                LoadReferences(activity.GetType().Assembly);
                LoadReferences(resourceAssembly);
            }

            Device.PlatformServices = new PhonePlatformServices(activity);

            if (Device.info != null)
            {
                Device.info.Dispose();
                Device.info = null;
            }
            Device.Info = new PhoneDeviceInfo(activity);
            Device.SetFlags(Flags);
            Ticker.SetDefault(null);

            DependencyService.Register<ISystemResourcesProvider, SystemResourcesProvider>();
            DependencyService.Register<IDeserializer, PropertiesDeserializer>();

            if (!IsInitialized)
            {
                Registrar.RegisterAll(new[] { typeof(ExportRendererAttribute) });
            }

            Device.SetIdiom(TargetIdiom.Phone);
            Device.SetFlowDirection(FlowDirection.LeftToRight);
            ExpressionSearch.Default = new PhoneExpressionSearch();

            PopupManager.Subscribe(activity);
            HookMainThread();

            IsInitialized = true;
        }

        /// <summary>Unhandled exceptions of the main thread go to AndroidEnvironment's raiser, as Mono.Android does;
        /// one nobody marks handled ends the app, as it would on the device.</summary>
        static void HookMainThread()
        {
            var thread = PhoneDevice.MainThread;
            if (s_hookedThread == thread)
                return;
            s_hookedThread = thread;
            thread.Unhandled += exception =>
            {
                bool handled = false;
                try
                {
                    handled = Android.Runtime.AndroidEnvironment.Raise(exception);
                }
                catch (Exception inHandler)
                {
                    Console.Error.WriteLine(inHandler);
                }
                if (handled)
                    return;
                Console.Error.WriteLine(exception);
                PhoneDevice.Show("[app] crashed: " + exception.GetType().FullName + ": " + exception.Message);
                PhoneDevice.Close();
            };
        }

        static void LoadReferences(Assembly root)
        {
            if (root == null)
                return;
            var seen = new HashSet<string>(AppDomain.CurrentDomain.GetAssemblies().Select(a => a.GetName().Name));
            var pending = new Queue<Assembly>();
            pending.Enqueue(root);
            while (pending.Count > 0)
            {
                foreach (var reference in pending.Dequeue().GetReferencedAssemblies())
                {
                    var name = reference.Name;
                    if (name == null || IsFramework(name) || !seen.Add(name))
                        continue;
                    try
                    {
                        pending.Enqueue(Assembly.Load(reference));
                    }
                    catch (Exception)
                    {
                        // A reference that is not there is not needed by the app either.
                    }
                }
            }
        }

        static bool IsFramework(string name) =>
            name == "mscorlib" || name == "netstandard" || name == "System" ||
            name.StartsWith("System.", StringComparison.Ordinal) || name.StartsWith("Microsoft.", StringComparison.Ordinal);
    }
}

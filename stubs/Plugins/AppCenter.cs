// Stand-in for Microsoft.AppCenter (not served by NuGet): records Start, events and errors in lists and echoes them to Console.
using System;
using System.Collections.Generic;

namespace Microsoft.AppCenter
{
    public static class AppCenter
    {
        static readonly List<Type> started = new List<Type>();

        public static string AppSecret { get; private set; }
        public static IReadOnlyList<Type> Started => started;

        public static void Start(string appSecret, params Type[] services)
        {
            lock (started)
            {
                AppSecret = appSecret;
                started.AddRange(services ?? new Type[0]);
            }
            Console.WriteLine("[AppCenter] start " + string.Join(", ", Array.ConvertAll(services ?? new Type[0], t => t.Name)));
        }
    }
}

namespace Microsoft.AppCenter.Analytics
{
    public static class Analytics
    {
        static readonly List<(string Name, IDictionary<string, string> Properties)> events = new List<(string, IDictionary<string, string>)>();

        public static IReadOnlyList<(string Name, IDictionary<string, string> Properties)> Events => events;

        public static void TrackEvent(string name, IDictionary<string, string> properties = null)
        {
            lock (events) events.Add((name, properties));
            Console.WriteLine("[AppCenter] event " + name);
        }
    }
}

namespace Microsoft.AppCenter.Crashes
{
    public static class Crashes
    {
        static readonly List<(Exception Exception, IDictionary<string, string> Properties)> errors = new List<(Exception, IDictionary<string, string>)>();

        public static IReadOnlyList<(Exception Exception, IDictionary<string, string> Properties)> Errors => errors;

        public static void TrackError(Exception exception, IDictionary<string, string> properties = null)
        {
            lock (errors) errors.Add((exception, properties));
            Console.WriteLine("[AppCenter] error " + exception?.GetType().Name + ": " + exception?.Message);
        }
    }
}

// Stand-in for Microsoft.AppCenter (not served by NuGet): echoes Start and errors to Console and records errors in a list.
using System;
using System.Collections.Generic;

namespace Microsoft.AppCenter
{
    public static class AppCenter
    {
        public static void Start(string appSecret, params Type[] services) =>
            Console.WriteLine("[AppCenter] start " + string.Join(", ", Array.ConvertAll(services ?? new Type[0], t => t.Name)));
    }
}

namespace Microsoft.AppCenter.Analytics
{
    /// <summary>Named in AppCenter.Start; nothing tracks events here.</summary>
    public static class Analytics
    {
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

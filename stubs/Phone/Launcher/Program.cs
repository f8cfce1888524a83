// Part of the stand-in phone (no Android here): the phone's launcher. Reads the device settings (phone.json beside it, or
// --settings FILE), starts the app, prints the screen, then runs the user's commands from stdin, printing the screen after each:
//   tap TEXT | type FIELD = TEXT | date FIELD = dd.MM.yyyy | toggle TEXT | back | scroll | link URL | pick FILE | notification
//   | wait TEXT | screen | quit
using System;
using System.Globalization;
using System.IO;

namespace Phone
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            if (args.Length != 0 && (args.Length != 2 || args[0] != "--settings"))
            {
                Console.Error.WriteLine("usage: Launcher [--settings phone.json]   (then commands on stdin)");
                return 2;
            }
            var settings = args.Length == 2 ? args[1] : Path.Combine(AppContext.BaseDirectory, "phone.json");
            if (File.Exists(settings) || args.Length == 2)
                PhoneDriver.LoadSettings(settings);
            using var phone = new PhoneDriver();
            try
            {
                phone.Start();
            }
            catch (Exception ex)
            {
                Console.Error.WriteLine("The app did not start: " + ex);
                return 1;
            }
            for (var line = ""; !Print(phone) && (line = Next()) != null;)
            {
                var space = line.IndexOf(' ');
                var command = (space < 0 ? line : line.Substring(0, space)).ToLowerInvariant();
                var rest = space < 0 ? "" : line.Substring(space + 1).Trim();
                var value = rest.Substring(rest.IndexOf('=') + 1).Trim();
                var field = rest.Contains('=') ? rest.Substring(0, rest.IndexOf('=')).Trim() : null;
                try
                {
                    switch (command)
                    {
                        case "screen": phone.Settle(); break;
                        case "quit": return 0;
                        case "tap": phone.Tap(rest); break;
                        case "type": phone.Type(field ?? throw new FormatException("type FIELD = TEXT"), value); break;
                        case "date": phone.SetDate(field ?? throw new FormatException("date FIELD = dd.MM.yyyy"), DateTime.ParseExact(value, "dd.MM.yyyy", CultureInfo.InvariantCulture)); break;
                        case "toggle": phone.Toggle(rest); break;
                        case "back": phone.Back(); break;
                        case "scroll": phone.Scroll(); break;
                        case "link": phone.Follow(rest); break;
                        case "pick": phone.PickPicture(rest); break;
                        case "notification": phone.OpenNotification(); break;
                        case "wait": phone.WaitFor(rest, TimeSpan.FromSeconds(10)); break;
                        default: throw new FormatException("commands: tap TEXT, type FIELD = TEXT, date FIELD = dd.MM.yyyy, toggle TEXT, back, scroll, link URL, pick FILE, notification, wait TEXT, screen, quit");
                    }
                }
                catch (Exception ex)
                {
                    Console.WriteLine("! " + ex.Message.Split('\n')[0]);
                }
            }
            return 0;
        }

        /// <summary>The next command (echoed), skipping blank lines and # comments; null at the end of the input.</summary>
        static string Next()
        {
            string line;
            while ((line = Console.ReadLine()?.Trim()) == "" || line?.StartsWith("#") == true) { }
            if (line != null)
                Console.WriteLine("$ " + line);
            return line;
        }

        /// <summary>Prints the screen; true when the app has closed.</summary>
        static bool Print(PhoneDriver phone)
        {
            if (!phone.Closed)
            {
                Console.WriteLine(phone.Screen());
                return false;
            }
            Console.Write(phone.TakeNews().Replace("> [app] closed\n", ""));
            Console.WriteLine("[app] closed");
            return true;
        }
    }
}

// Stand-in for Plugin.Settings (not served by NuGet): string settings in memory, persisted to <StorageFolder>/settings.json once a folder is set.
using System.Collections.Generic;
using System.IO;
using Newtonsoft.Json;
using Plugin.Settings.Abstractions;

namespace Plugin.Settings.Abstractions
{
    public interface ISettings
    {
        string GetValueOrDefault(string key, string defaultValue);
        bool AddOrUpdateValue(string key, string value);
    }
}

namespace Plugin.Settings
{
    public static class CrossSettings
    {
        static readonly FileSettings settings = new FileSettings();
        static string storageFolder;

        public static ISettings Current => settings;

        /// <summary>Null keeps values in memory only; setting a folder reloads values from its settings.json.</summary>
        public static string StorageFolder
        {
            get => storageFolder;
            set { storageFolder = value; settings.Load(value == null ? null : Path.Combine(value, "settings.json")); }
        }

        /// <summary>
        /// The real plugin keeps values in the platform's preference store. This stub keeps one
        /// dictionary, and while a folder is set it rewrites the whole dictionary to a single JSON
        /// file on every AddOrUpdateValue.
        /// </summary>
        sealed class FileSettings : ISettings
        {
            readonly object gate = new object();
            Dictionary<string, string> values = new Dictionary<string, string>();
            string file;

            public void Load(string path)
            {
                lock (gate)
                {
                    file = path;
                    values = path != null && File.Exists(path)
                        ? JsonConvert.DeserializeObject<Dictionary<string, string>>(File.ReadAllText(path)) ?? new Dictionary<string, string>()
                        : new Dictionary<string, string>();
                }
            }

            public string GetValueOrDefault(string key, string defaultValue)
            {
                lock (gate)
                    return values.TryGetValue(key, out var value) ? value : defaultValue;
            }

            public bool AddOrUpdateValue(string key, string value)
            {
                lock (gate)
                {
                    if (value == null) values.Remove(key);
                    else values[key] = value;
                    if (file != null)
                    {
                        Directory.CreateDirectory(Path.GetDirectoryName(file));
                        File.WriteAllText(file, JsonConvert.SerializeObject(values, Formatting.Indented));
                    }
                    return true;
                }
            }
        }
    }
}

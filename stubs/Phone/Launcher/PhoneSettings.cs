// Part of the stand-in phone (no Android here): the device's settings file (phone.json) read into PhoneDevice.
// Relative folders resolve against the settings file's folder; a key left out keeps the device's current value.
using System;
using System.IO;
using System.Linq;
using System.Text.Json;

namespace Phone
{
    static class PhoneSettings
    {
        public static void Load(string path)
        {
            var folder = Path.GetDirectoryName(Path.GetFullPath(path));
            // Comments and trailing commas are accepted here, which strict JSON and the
            // System.Text.Json defaults reject; keys match in any letter case, and any key not
            // listed below stops loading with a FormatException.
            using var document = JsonDocument.Parse(File.ReadAllText(path), new JsonDocumentOptions { CommentHandling = JsonCommentHandling.Skip, AllowTrailingCommas = true });
            foreach (var setting in document.RootElement.EnumerateObject())
            {
                var value = setting.Value;
                string Folder() => value.ValueKind == JsonValueKind.Null ? null : Path.GetFullPath(Path.Combine(folder, value.GetString()));
                switch (setting.Name.ToLowerInvariant())
                {
                    case "storagefolder":
                        PhoneDevice.StorageFolder = Folder();
                        Directory.CreateDirectory(PhoneDevice.StorageFolder);
                        break;
                    case "galleryfolder": PhoneDevice.GalleryFolder = Folder(); break;
                    case "location":
                        // A location may be written as an array of numbers or as an object with
                        // latitude and longitude; null clears it.
                        PhoneDevice.Location = value.ValueKind == JsonValueKind.Null ? null : value.ValueKind == JsonValueKind.Array
                            ? value.EnumerateArray().Select(x => x.GetDouble()).ToArray()
                            : new[] { value.GetProperty("latitude").GetDouble(), value.GetProperty("longitude").GetDouble() };
                        break;
                    case "locationenabled": PhoneDevice.LocationEnabled = value.GetBoolean(); break;
                    case "addressbook":
                        PhoneDevice.AddressBook.Clear();
                        PhoneDevice.AddressBook.AddRange(value.EnumerateArray().Select(x => new PhoneBookEntry { Name = x.GetProperty("name").GetString(), Number = x.GetProperty("number").GetString() }));
                        break;
                    case "installedpackages":
                        PhoneDevice.InstalledPackages.Clear();
                        PhoneDevice.InstalledPackages.UnionWith(value.EnumerateArray().Select(x => x.GetString()));
                        break;
                    case "storeversion": PhoneDevice.StoreVersion = value.ValueKind == JsonValueKind.Null ? null : value.GetString(); break;
                    case "permissions":
                        PhoneDevice.Permissions.Clear();
                        foreach (var permission in value.EnumerateObject())
                            PhoneDevice.Permissions[permission.Name] = permission.Value.GetBoolean();
                        break;
                    case "model": PhoneDevice.Model = value.GetString(); break;
                    case "osversion": PhoneDevice.OSVersion = value.GetString(); break;
                    case "environment":
                        foreach (var variable in value.EnumerateObject())
                            Environment.SetEnvironmentVariable(variable.Name, variable.Value.ValueKind == JsonValueKind.Null ? null : variable.Value.GetString());
                        break;
                    default: throw new FormatException($"{path}: unknown setting \"{setting.Name}\"");
                }
            }
        }
    }
}

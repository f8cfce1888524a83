/*
 * Holds the app's key code, contact key, first-run flag and current version, mirrored to and from
 * the Settings store. Constructing it first migrates legacy XML, taken from the cache file or else
 * from the "user" application property. When that XML holds a key code, it is copied into
 * Settings, and both legacy sources are then deleted. Property changes persist only when Save is
 * called.
 */
namespace Brimelio.MobileApp.Beauty.Models
{
    using Brimelio.MobileApp.Beauty.Helpers;
    using System.Linq;
    using System.Xml.Linq;
    using Xamarin.Forms;

    using static Brimelio.MobileApp.Beauty.Static;

    public class LocalApplicationSettings
    {
        private static LocalApplicationSettings instance;
        private const string localFileName = "ApplicationSettings.xml";
        private XElement localFile;

        public static LocalApplicationSettings Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new LocalApplicationSettings();
                }

                return instance;
            }
        }

        public string KeyCode { get; set; }
        public string ContactKey { get; set; }
        public string OneSignalUserId { get; set; }
        public bool IsFirstRun { get; set; }
        public string CurrentVersion { get; set; }

        public LocalApplicationSettings()
        {
            Load();
        }

        /// <summary>
        /// localFile starts null on each new object, so the migration runs on every construction;
        /// the Settings reads that follow then overwrite any parsed values.
        /// </summary>
        private void Load()
        {
            if (localFile == null)
            {
                localFile = new XElement("root");
                SaveOldData();
            }

            KeyCode = Settings.KeyCode;
            ContactKey = Settings.ContactKey;
            // Only the stored string "1" gives true; any other value, including null, gives false.
            IsFirstRun = Settings.IsFirstRun == "1";
            CurrentVersion = Settings.CurrentVersion;
        }

        private void SaveOldData()
        {
            var newFile = MainCacheManager.ReadStringV2(localFileName);
            var oldApp = GetApplicationSettings();

            // The cache file wins over the "user" property; when both are empty, nothing is parsed
            // or deleted.
            if (!string.IsNullOrEmpty(newFile) || !string.IsNullOrEmpty(oldApp))
            {
                if (!string.IsNullOrEmpty(newFile))
                {
                    localFile = XElement.Parse(newFile);
                }
                else if (!string.IsNullOrEmpty(oldApp))
                {
                    localFile = XElement.Parse(oldApp);
                }

                Parse();
                // The contact key is copied alongside a non-empty key code even if it is empty.
                if (!string.IsNullOrEmpty(KeyCode))
                {
                    Settings.KeyCode = KeyCode;
                    Settings.ContactKey = ContactKey;
                }

                MainCacheManager.DeleteOldFile(localFileName);
                DeleteOldApplicationSettings();
            }
        }

        public void Save()
        {
            Settings.KeyCode = KeyCode;
            Settings.ContactKey = ContactKey;
            // Uses the same "1"/"0" encoding that Load reads back.
            Settings.IsFirstRun = IsFirstRun ? "1" : "0";
            Settings.CurrentVersion = CurrentVersion;
        }

        private string GetApplicationSettings()
        {
            string user = null;
            // Returns null when the "user" key is absent or its value is empty.
            if (Xamarin.Forms.Application.Current.Properties.Keys.Contains("user") && !string.IsNullOrEmpty(Xamarin.Forms.Application.Current.Properties["user"].ToString()))
            {
                user = Xamarin.Forms.Application.Current.Properties["user"].ToString();
            }
            return user;
        }

        private void DeleteOldApplicationSettings()
        {
            if (Xamarin.Forms.Application.Current.Properties.Keys.Contains("user") && !string.IsNullOrEmpty(Xamarin.Forms.Application.Current.Properties["user"].ToString()))
            {
                Xamarin.Forms.Application.Current.Properties.Remove("user");
            }
            // The save is started without being awaited, so it may complete after this method
            // returns.
            Xamarin.Forms.Application.Current.SavePropertiesAsync();
        }

        #region Private Methods

        /// <summary>
        /// Only direct child elements are read; a missing element leaves the matching property
        /// unchanged.
        /// </summary>
        private void Parse()
        {
            if (localFile == null)
                return;
            if (localFile.Elements().Any(x => x.Name == "contactKey"))
                ContactKey = localFile.Element("contactKey").Value;
            if (localFile.Elements().Any(x => x.Name == "keyCode"))
                KeyCode = localFile.Element("keyCode").Value;
        }

        #endregion
    }
}

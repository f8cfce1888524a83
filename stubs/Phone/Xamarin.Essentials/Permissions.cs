// Stand-in for Xamarin.Essentials on the phone: runtime permissions, answered by the phone's permission dialog.
using System;
using System.Linq;
using System.Threading.Tasks;
using Phone;

namespace Xamarin.Essentials
{
    /// <summary>
    /// Only three of the real enum's members are here, with the same numbers; Disabled, Restricted
    /// and Limited are absent.
    /// </summary>
    public enum PermissionStatus
    {
        Unknown = 0,
        Denied = 1,
        Granted = 3
    }

    public class PermissionException : UnauthorizedAccessException
    {
        public PermissionException(string message) : base(message) { }
    }

    public static class Permissions
    {
        public static Task<PermissionStatus> CheckStatusAsync<TPermission>() where TPermission : BasePermission, new()
            => new TPermission().CheckStatusAsync();

        public static Task<PermissionStatus> RequestAsync<TPermission>() where TPermission : BasePermission, new()
            => new TPermission().RequestAsync();

        public abstract class BasePermission
        {
            public BasePermission() { }
            public abstract Task<PermissionStatus> CheckStatusAsync();
            public abstract Task<PermissionStatus> RequestAsync();
        }

        /// <summary>A permission made of Android permissions; only the runtime ones are asked for.</summary>
        public abstract class BasePlatformPermission : BasePermission
        {
            protected BasePlatformPermission() { }

            public virtual (string androidPermission, bool isRuntime)[] RequiredPermissions => new (string, bool)[0];

            string[] RuntimePermissions() => RequiredPermissions.Where(p => p.isRuntime).Select(p => p.androidPermission).ToArray();

            // Granted when every runtime permission is granted, Denied when one was refused, Unknown when one was never asked.
            public override Task<PermissionStatus> CheckStatusAsync()
            {
                // Unlike Xamarin.Essentials on Android, which throws PermissionException for a
                // permission missing from the manifest and reports any ungranted one as Denied,
                // this stub checks no manifest.
                var status = PermissionStatus.Granted;
                foreach (var name in RuntimePermissions())
                {
                    if (PhoneDevice.HasPermission(name))
                        continue;
                    if (PhoneDevice.Permissions.ContainsKey(name))
                        return Task.FromResult(PermissionStatus.Denied);
                    status = PermissionStatus.Unknown;
                }
                return Task.FromResult(status);
            }

            // A decided permission answers at once; the others show the phone's dialog, whose answer the phone keeps.
            public override async Task<PermissionStatus> RequestAsync()
            {
                if (await CheckStatusAsync() == PermissionStatus.Granted)
                    return PermissionStatus.Granted;
                var granted = true;
                foreach (var name in RuntimePermissions())
                    granted &= await PhoneDevice.RequestPermission(name, "Permiteti aplicatiei accesul la " + Describe(name) + "?");
                return granted ? PermissionStatus.Granted : PermissionStatus.Denied;
            }

            static string Describe(string androidPermission) => androidPermission switch
            {
                "android.permission.POST_NOTIFICATIONS" => "notificari",
                "android.permission.ACCESS_FINE_LOCATION" => "locatie",
                "android.permission.READ_CONTACTS" => "contacte",
                "android.permission.READ_EXTERNAL_STORAGE" => "fisiere",
                "android.permission.READ_MEDIA_IMAGES" => "fotografii",
                "android.permission.CAMERA" => "camera foto",
                _ => androidPermission
            };
        }

        public class LocationWhenInUse : BasePlatformPermission
        {
            /// <summary>
            /// Xamarin.Essentials asks for coarse and fine location here; this stub asks for fine
            /// location only.
            /// </summary>
            public override (string androidPermission, bool isRuntime)[] RequiredPermissions => new[] { ("android.permission.ACCESS_FINE_LOCATION", true) };
        }

        public class ContactsRead : BasePlatformPermission
        {
            public override (string androidPermission, bool isRuntime)[] RequiredPermissions => new[] { ("android.permission.READ_CONTACTS", true) };
        }

        public class StorageRead : BasePlatformPermission
        {
            public override (string androidPermission, bool isRuntime)[] RequiredPermissions => new[] { ("android.permission.READ_EXTERNAL_STORAGE", true) };
        }

        /// <summary>Gallery pictures: READ_MEDIA_IMAGES from Android 13, READ_EXTERNAL_STORAGE before.</summary>
        public class Photos : BasePlatformPermission
        {
            public override (string androidPermission, bool isRuntime)[] RequiredPermissions => new[]
            {
                (int.TryParse(PhoneDevice.OSVersion?.Split('.')[0], out var major) && major < 13
                    ? "android.permission.READ_EXTERNAL_STORAGE" : "android.permission.READ_MEDIA_IMAGES", true)
            };
        }

        public class Camera : BasePlatformPermission
        {
            public override (string androidPermission, bool isRuntime)[] RequiredPermissions => new[] { ("android.permission.CAMERA", true) };
        }
    }
}

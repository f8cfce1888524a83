// Stand-in for HMS Core on the phone (no Android here): the Java side of the kit's support classes
// (com/galvorio/hms/support/...): the inner binder, string and permission checks, the service error code adaptor.
using Android.Content;
using Android.OS;
using Galvorio.Hms.Common;
using Phone;
using Codes = Galvorio.Hms.Common.Api.CommonStatusCodes;

namespace HmsCore
{
    [Jni("com/galvorio/hms/support/api/entity/location/offlinelocation/OfflineLocationRequest")]
    class OfflineLocationRequest : JavaObject
    {
    }

    [Jni("com/galvorio/hms/support/api/entity/location/common/LocationNaming")]
    class LocationNaming : JavaObject
    {
    }

    /// <summary>The binder of the kit's service, handed to clients in a bundle under "binder".</summary>
    [Jni("com/galvorio/hms/support/api/entity/location/binder/InnerBinder")]
    class InnerBinder : JavaObject
    {
        static readonly InnerBinder service = new InnerBinder();

        [Jni("getInnerBinder.()Landroid/os/Bundle;")]
        static Bundle GetInnerBinder()
        {
            var bundle = new Bundle();
            bundle.PutBinder("binder", Jvm.GetObject<IBinder>(Jvm.HandleOf(service)));
            return bundle;
        }
    }

    [Jni("com/galvorio/hms/support/api/location/common/StringUtil")]
    class StringUtil : JavaObject
    {
        [Jni("isNull.(Ljava/lang/String;)Z")]
        static bool IsNull(string text) => string.IsNullOrEmpty(text);
    }

    /// <summary>Checks of the app's permissions and state on the phone.</summary>
    [Jni("com/galvorio/hms/support/api/location/common/PermissionUtil")]
    class PermissionUtil : JavaObject
    {
        [Jni("canAccessMockLocation.(Ljava/lang/String;Landroid/content/Context;)Z")]
        static bool CanAccessMockLocation(string packageName, Context context) => !string.IsNullOrEmpty(packageName) && PhoneDevice.HasPermission(Kit.Mock);

        [Jni("isAppIsInBackground.(Landroid/content/Context;)Z")]
        static bool IsAppIsInBackground(Context context) => !PhoneDevice.InForeground;

        [Jni("isGeofencePermissionAvailable.(Landroid/content/Context;)Z")]
        static bool IsGeofencePermissionAvailable(Context context) => PhoneDevice.HasPermission(Kit.Fine) && PhoneDevice.HasPermission(Kit.Background);

        [Jni("isLocationPermissionAvailable.(Landroid/content/Context;)Z")]
        static bool IsLocationPermissionAvailable(Context context) => Kit.LocationPermitted;

        [Jni("isPermissionAvailable.(Landroid/content/Context;Ljava/lang/String;)Z")]
        static bool IsPermissionAvailable(Context context, string permission) => !string.IsNullOrEmpty(permission) && PhoneDevice.HasPermission(permission);
    }

    [Jni("com/galvorio/hms/support/api/location/common/exception/ServiceErrorCodeAdaptor")]
    class ServiceErrorCodeAdaptor : JavaObject
    {
        static readonly ServiceErrorCodeAdaptor instance = new ServiceErrorCodeAdaptor();

        [Jni("getInstance.()Lcom/galvorio/hms/support/api/location/common/exception/ServiceErrorCodeAdaptor;")]
        static ServiceErrorCodeAdaptor GetInstance() => instance;

        /// <summary>Completes the task source: with the result for a success code (or none), else with the ApiException of the code.</summary>
        [Jni("setTaskByServiceErrorCode.(Lcom/galvorio/hmf/tasks/TaskCompletionSource;Lcom/galvorio/hms/common/internal/ResponseErrorCode;Ljava/lang/Object;)V")]
        void SetTaskByServiceErrorCode(TaskCompletionSource source, object code, object result)
        {
            if (source == null)
                throw Kit.Null("source");
            var status = code == null ? Codes.Success : (int)Jvm.Call(code, "getStatusCode.()I");
            if (status == Codes.Success)
                source.SetResult(result);
            else
                source.SetException(new ApiException(status, (string)Jvm.Call(code, "getErrorReason.()Ljava/lang/String;") ?? CommonStatusCodes.GetStatusCodeString(status)));
        }
    }
}

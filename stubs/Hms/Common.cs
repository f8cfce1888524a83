// Stand-in for the maker's common library (Galvorio.Hms.Common), bound as a binding would be: the status codes, the
// error code a service answers with (implemented by the caller) and the exception a failed task carries.
using System;
using Android.Runtime;
using Java.Interop;

namespace Galvorio.Hms.Common.Api
{
    [Register("com/galvorio/hms/common/api/CommonStatusCodes", DoNotGenerateAcw = true)]
    public class CommonStatusCodes : Java.Lang.Object
    {
        [Register("SUCCESS")]
        public const int Success = 0;

        [Register("ERROR")]
        public const int Error = 1;

        [Register("DEVELOPER_ERROR")]
        public const int DeveloperError = 2;

        [Register("RESOLUTION_REQUIRED")]
        public const int ResolutionRequired = 3;

        [Register("PERMISSION_DENIED")]
        public const int PermissionDenied = 4;

        protected CommonStatusCodes(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
    }
}

namespace Galvorio.Hms.Common.Internal
{
    /// <summary>A service's answer: its status code (0 for success) and the reason of an error.</summary>
    [Register("com/galvorio/hms/common/internal/ResponseErrorCode", DoNotGenerateAcw = true)]
    public interface IResponseErrorCode : IJavaObject, IJavaPeerable
    {
        int StatusCode { [Register("getStatusCode", "()I", "GetGetStatusCodeHandler")] get; }
        string ErrorReason { [Register("getErrorReason", "()Ljava/lang/String;", "GetGetErrorReasonHandler")] get; }

        static Delegate GetGetStatusCodeHandler() => JNINativeWrapper.CreateDelegate(new Func<IntPtr, IntPtr, int>(n_GetStatusCode));
        static int n_GetStatusCode(IntPtr jnienv, IntPtr native__this) =>
            Java.Lang.Object.GetObject<IResponseErrorCode>(jnienv, native__this, JniHandleOwnership.DoNotTransfer).StatusCode;

        static Delegate GetGetErrorReasonHandler() => JNINativeWrapper.CreateDelegate(new Func<IntPtr, IntPtr, IntPtr>(n_GetErrorReason));
        static IntPtr n_GetErrorReason(IntPtr jnienv, IntPtr native__this) =>
            JNIEnv.NewString(Java.Lang.Object.GetObject<IResponseErrorCode>(jnienv, native__this, JniHandleOwnership.DoNotTransfer).ErrorReason);
    }
}

namespace Galvorio.Hms.Common
{
    /// <summary>The exception of a failed call: its status code and message.</summary>
    public class ApiException : Java.Lang.Exception
    {
        public ApiException(int statusCode, string message) : base(statusCode + ": " + message) { StatusCode = statusCode; }

        public int StatusCode { get; }
    }
}

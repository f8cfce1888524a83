/*
 * Gives managed code the geofence status codes as compile-time constants, plus a static call that
 * asks Java for the text of a code. The class extends the common status codes type and cannot be
 * subclassed. Its constructor is internal, so managed code only gets instances that wrap existing
 * Java objects.
 */
using Android.Runtime;
using Galvorio.Hms.Common.Api;
using Java.Interop;
using System;
using System.ComponentModel;
using System.Diagnostics;

namespace Galvorio.Hms.Location
{
	[Register("com/galvorio/hms/location/GeofenceErrorCodes", DoNotGenerateAcw = true)]
	public sealed class GeofenceErrorCodes : CommonStatusCodes
	{
		/// <summary>
		/// Register ties each constant to its Java field name. The values are copied into callers
		/// at compile time, so changing one means recompiling every caller.
		/// </summary>
		[Register("GEOFENCE_INSUFFICIENT_PERMISSION")]
		public const int GeofenceInsufficientPermission = 10204;

		[Register("GEOFENCE_NUMBER_OVER_LIMIT")]
		public const int GeofenceNumberOverLimit = 10201;

		[Register("GEOFENCE_PENDINGINTENT_OVER_LIMIT")]
		public const int GeofencePendingintentOverLimit = 10202;

		[Register("GEOFENCE_REQUEST_TOO_OFTEN")]
		public const int GeofenceRequestTooOften = 10205;

		[Register("GEOFENCE_UNAVAILABLE")]
		public const int GeofenceUnavailable = 10200;

		/// <summary>
		/// Static peer table that resolves the Java class and caches the lookup for
		/// getErrorMessage.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers("com/galvorio/hms/location/GeofenceErrorCodes", typeof(GeofenceErrorCodes));

		internal static IntPtr class_ref
		{
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		public override JniPeerMembers JniPeerMembers
		{
			get { return _members; }
		}

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		protected override IntPtr ThresholdClass
		{
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		protected override Type ThresholdType
		{
			get { return _members.ManagedPeerType; }
		}

		internal GeofenceErrorCodes(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
		{
		}

		[Register("getErrorMessage", "(I)Ljava/lang/String;", "")]
		public static unsafe string GetErrorMessage(int p0)
		{
			const string id = "getErrorMessage.(I)Ljava/lang/String;";

			// For example, GetErrorMessage(GeofenceUnavailable) sends 10200 as the single int
			// argument.
			JniArgumentValue* args = stackalloc JniArgumentValue[1];
			args[0] = new JniArgumentValue(p0);
			// Static call, so no instance is needed; the key string pairs the Java method name
			// with its signature.
			var result = _members.StaticMethods.InvokeObjectMethod(id, args);
			// Converts the returned Java string to a .NET string and takes over its local
			// reference so it is released.
			return JNIEnv.GetString(result.Handle, JniHandleOwnership.TransferLocalRef);
		}
	}
}

/*
 * Lets .NET code read a Java location-result object through JNI. LastLocation calls the Java
 * getter and wraps the returned android.location.Location. The static ExtractResult passes an
 * Intent to Java and wraps the result Java finds in it. Every call is resolved by name through the
 * peer members in _members, and there is no public constructor, so instances come only from Java.
 */
using Android.Runtime;
using Java.Interop;
using System;
using System.ComponentModel;
using System.Diagnostics;

namespace Galvorio.Hms.Location
{
	/// <summary>
	/// The locations of one update. A callback gets it in OnLocationResult; a PendingIntent is sent with it as an extra.
	/// </summary>
	[Register("com/galvorio/hms/location/LocationResult", DoNotGenerateAcw = true)]
	public class LocationResult : Java.Lang.Object, Android.OS.IParcelable
	{
		static readonly JniPeerMembers _members = new XAPeerMembers("com/galvorio/hms/location/LocationResult", typeof(LocationResult));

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

		/// <summary>
		/// The runtime calls this when Java hands over a result, for example in a callback. The
		/// transfer value tells whether this wrapper takes over the reference.
		/// </summary>
		protected LocationResult(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
		{
		}

		public unsafe Android.Locations.Location LastLocation
		{
			[Register("getLastLocation", "()Landroid/location/Location;", "")]
			get
			{
				const string id = "getLastLocation.()Landroid/location/Location;";
				var result = _members.InstanceMethods.InvokeNonvirtualObjectMethod(id, this, null);
				// If Java returns null, the handle is zero and GetObject gives null, so callers of
				// LastLocation must allow for null.
				return Java.Lang.Object.GetObject<Android.Locations.Location>(result.Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		/// <summary>
		/// Reads the result out of the intent a PendingIntent was sent with. It is null when the intent carries none.
		/// </summary>
		[Register("extractResult", "(Landroid/content/Intent;)Lcom/galvorio/hms/location/LocationResult;", "")]
		public static unsafe LocationResult ExtractResult(Android.Content.Intent p0)
		{
			const string id = "extractResult.(Landroid/content/Intent;)Lcom/galvorio/hms/location/LocationResult;";

			try
			{
				JniArgumentValue* args = stackalloc JniArgumentValue[1];
				// A null intent is not rejected here; it is passed to Java as a null reference.
				args[0] = new JniArgumentValue(p0 == null ? IntPtr.Zero : p0.Handle);
				// This is a static call on the Java class itself, so it has no receiver object and
				// no this argument.
				var result = _members.StaticMethods.InvokeObjectMethod(id, args);
				return Java.Lang.Object.GetObject<LocationResult>(result.Handle, JniHandleOwnership.TransferLocalRef);
			}
			finally
			{
				// Keeps the intent wrapper reachable until the JNI call returns. Otherwise the
				// collector could finalize it and release the handle that args still points to.
				GC.KeepAlive(p0);
			}
		}
	}
}

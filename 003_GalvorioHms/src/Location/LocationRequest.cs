/*
 * Lets .NET code use a Java location-request object through JNI. Each member looks up the Java
 * method named in its Register attribute through the peer members cached in _members and calls it.
 * The public constructor creates a new Java object and binds this wrapper to it. The protected
 * constructor wraps a Java object that already exists. NumUpdates reads the count from Java, and
 * SetNumUpdates sends an int to Java and wraps the object Java returns.
 */
using Android.Runtime;
using Java.Interop;
using System;
using System.ComponentModel;
using System.Diagnostics;

namespace Galvorio.Hms.Location
{
	/// <summary>
	/// What an app asks of location updates. The setters return the same request, so calls can be chained.
	/// </summary>
	[Register("com/galvorio/hms/location/LocationRequest", DoNotGenerateAcw = true)]
	public class LocationRequest : Java.Lang.Object
	{
		/// <summary>
		/// Names the Java class that every lookup below resolves against. Class and method handles
		/// are cached here and shared by all instances.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers("com/galvorio/hms/location/LocationRequest", typeof(LocationRequest));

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
		/// The runtime uses this to wrap an existing Java object. The transfer value tells whether
		/// this wrapper takes over the given JNI reference.
		/// </summary>
		protected LocationRequest(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
		{
		}

		[Register(".ctor", "()V", "")]
		public unsafe LocationRequest() : base(IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			const string signature = "()V";

			// If a handle is already set, the Java object exists, so the constructor stops instead
			// of creating a second one.
			if (Handle != IntPtr.Zero)
				return;

			// StartCreateInstance makes the Java instance for this object's runtime type.
			// SetHandle then gives its local reference to the wrapper, and FinishCreateInstance
			// completes construction. The wrapper has no handle until SetHandle has run.
			var created = _members.InstanceMethods.StartCreateInstance(signature, GetType(), null);
			SetHandle(created.Handle, JniHandleOwnership.TransferLocalRef);
			_members.InstanceMethods.FinishCreateInstance(signature, this, null);
		}

		/// <summary>
		/// The number of updates after which the request ends by itself. Java rejects a count below one.
		/// </summary>
		public unsafe int NumUpdates
		{
			[Register("getNumUpdates", "()I", "")]
			get
			{
				const string id = "getNumUpdates.()I";
				// This is a nonvirtual call, so it always reaches this Java class's getNumUpdates,
				// even if a Java subclass overrides it.
				return _members.InstanceMethods.InvokeNonvirtualInt32Method(id, this, null);
			}
		}

		[Register("setNumUpdates", "(I)Lcom/galvorio/hms/location/LocationRequest;", "")]
		public unsafe LocationRequest SetNumUpdates(int p0)
		{
			const string id = "setNumUpdates.(I)Lcom/galvorio/hms/location/LocationRequest;";

			// The int goes in a one-slot argument array on the stack, so nothing is allocated on
			// the managed heap.
			JniArgumentValue* args = stackalloc JniArgumentValue[1];
			args[0] = new JniArgumentValue(p0);
			var result = _members.InstanceMethods.InvokeNonvirtualObjectMethod(id, this, args);
			// GetObject takes over the returned local reference. If Java returns this same object,
			// GetObject gives back the existing wrapper, which makes chained calls act on one
			// request.
			return Java.Lang.Object.GetObject<LocationRequest>(result.Handle, JniHandleOwnership.TransferLocalRef);
		}
	}
}

/*
 * Wraps the Java offline-location request class with construction only. The public constructor
 * makes a new Java object through JNI and binds this wrapper to it. The protected constructor
 * wraps a Java object that already exists. No getters or setters are declared, so a request made
 * from .NET carries whatever values the Java constructor gives it.
 */
using Android.Runtime;
using Java.Interop;
using System;
using System.ComponentModel;
using System.Diagnostics;

namespace Com.Galvorio.Hms.Support.Api.Entity.Location.Offlinelocation
{
	/// <summary>
	/// The request of FusedLocationProviderClient.GetOfflineLocation.
	/// </summary>
	[Register("com/galvorio/hms/support/api/entity/location/offlinelocation/OfflineLocationRequest", DoNotGenerateAcw = true)]
	public class OfflineLocationRequest : Java.Lang.Object
	{
		static readonly JniPeerMembers _members = new XAPeerMembers("com/galvorio/hms/support/api/entity/location/offlinelocation/OfflineLocationRequest", typeof(OfflineLocationRequest));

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
		/// The runtime uses this to wrap an existing Java request. The transfer value tells whether
		/// this wrapper takes over the reference.
		/// </summary>
		protected OfflineLocationRequest(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
		{
		}

		[Register(".ctor", "()V", "")]
		public unsafe OfflineLocationRequest() : base(IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			const string signature = "()V";

			// If a handle is already set, the Java object exists and creating another would orphan
			// it.
			if (Handle != IntPtr.Zero)
				return;

			// The order is create the Java instance for this runtime type, give its local
			// reference to the wrapper, then finish construction. The wrapper has no handle until
			// SetHandle has run.
			var created = _members.InstanceMethods.StartCreateInstance(signature, GetType(), null);
			SetHandle(created.Handle, JniHandleOwnership.TransferLocalRef);
			_members.InstanceMethods.FinishCreateInstance(signature, this, null);
		}
	}
}

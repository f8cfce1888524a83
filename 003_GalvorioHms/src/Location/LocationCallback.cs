/*
 * Wraps a Java callback class so managed code can receive location updates by overriding two
 * virtual methods. When Java invokes onLocationAvailability or onLocationResult on an object whose
 * class was registered from managed code, the runtime uses the handler named in each Register
 * attribute to get a cached delegate. That delegate's static n_ method finds the managed peer and
 * calls the virtual method, so any override runs. The base implementations go the other way and
 * forward the call to the Java implementation through the shared peer-members table.
 */
using Android.App;
using Android.Content;
using Android.Locations;
using Android.OS;
using Android.Runtime;
using Java.Interop;
using Java.Lang;
using System;
using System.ComponentModel;
using System.Diagnostics;

namespace Galvorio.Hms.Location
{
	[Register("com/galvorio/hms/location/LocationCallback", DoNotGenerateAcw = true)]
	public class LocationCallback : Java.Lang.Object
	{
		static readonly JniPeerMembers _members = new XAPeerMembers("com/galvorio/hms/location/LocationCallback", typeof(LocationCallback));

		/// <summary>
		/// Each delegate is created on first request and reused for every later registration.
		/// Keeping it in a static field keeps it alive while native code may call it.
		/// </summary>
		static Delegate cb_onLocationAvailability_Lcom_galvorio_hms_location_LocationAvailability_;
		static Delegate cb_onLocationResult_Lcom_galvorio_hms_location_LocationResult_;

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
		protected override System.Type ThresholdType
		{
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Wraps an existing Java callback object; this is how a Java-created instance gets its
		/// managed peer.
		/// </summary>
		protected LocationCallback(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
		{
		}

		[Register(".ctor", "()V", "")]
		public unsafe LocationCallback() : base(IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			const string signature = "()V";

			// Skips creation when Java already built the object and is only asking for its managed
			// peer.
			if (Handle != IntPtr.Zero)
				return;

			// GetType() gives a managed subclass a Java object of its own registered type. That is
			// how Java's calls come back to the overrides.
			var created = _members.InstanceMethods.StartCreateInstance(signature, GetType(), null);
			SetHandle(created.Handle, JniHandleOwnership.TransferLocalRef);
			_members.InstanceMethods.FinishCreateInstance(signature, this, null);
		}

		static Delegate GetOnLocationAvailability_Lcom_galvorio_hms_location_LocationAvailability_Handler()
		{
			// Built lazily on the first request for the handler; later requests return the same
			// delegate.
			if (cb_onLocationAvailability_Lcom_galvorio_hms_location_LocationAvailability_ == null)
				cb_onLocationAvailability_Lcom_galvorio_hms_location_LocationAvailability_ = JNINativeWrapper.CreateDelegate(new Action<IntPtr, IntPtr, IntPtr>(n_OnLocationAvailability_Lcom_galvorio_hms_location_LocationAvailability_));
			return cb_onLocationAvailability_Lcom_galvorio_hms_location_LocationAvailability_;
		}

		static void n_OnLocationAvailability_Lcom_galvorio_hms_location_LocationAvailability_(IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			// DoNotTransfer because both references belong to the Java caller for the duration of
			// the call, so the wrappers must not delete them.
			var self = Java.Lang.Object.GetObject<LocationCallback>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			var availability = Java.Lang.Object.GetObject<LocationAvailability>(native_p0, JniHandleOwnership.DoNotTransfer);
			// Dispatches virtually, so a subclass override runs instead of the base forwarding
			// below.
			self.OnLocationAvailability(availability);
		}

		[Register("onLocationAvailability", "(Lcom/galvorio/hms/location/LocationAvailability;)V", "GetOnLocationAvailability_Lcom_galvorio_hms_location_LocationAvailability_Handler")]
		public virtual unsafe void OnLocationAvailability(Galvorio.Hms.Location.LocationAvailability p0)
		{
			const string id = "onLocationAvailability.(Lcom/galvorio/hms/location/LocationAvailability;)V";

			try
			{
				JniArgumentValue* args = stackalloc JniArgumentValue[1];
				args[0] = new JniArgumentValue(p0 == null ? IntPtr.Zero : p0.Handle);
				// Invokes the Java method on this object; a null availability is passed as a null
				// reference.
				_members.InstanceMethods.InvokeVirtualVoidMethod(id, this, args);
			}
			finally
			{
				// Keeps the argument's wrapper alive until the Java call returns.
				System.GC.KeepAlive(p0);
			}
		}

		static Delegate GetOnLocationResult_Lcom_galvorio_hms_location_LocationResult_Handler()
		{
			// Same lazy caching as the availability handler, for the result callback.
			if (cb_onLocationResult_Lcom_galvorio_hms_location_LocationResult_ == null)
				cb_onLocationResult_Lcom_galvorio_hms_location_LocationResult_ = JNINativeWrapper.CreateDelegate(new Action<IntPtr, IntPtr, IntPtr>(n_OnLocationResult_Lcom_galvorio_hms_location_LocationResult_));
			return cb_onLocationResult_Lcom_galvorio_hms_location_LocationResult_;
		}

		static void n_OnLocationResult_Lcom_galvorio_hms_location_LocationResult_(IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			// Resolves the managed peer and result wrapper without taking ownership of the Java
			// caller's references.
			var self = Java.Lang.Object.GetObject<LocationCallback>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			var result = Java.Lang.Object.GetObject<LocationResult>(native_p0, JniHandleOwnership.DoNotTransfer);
			// Virtual call, so a managed override receives the location result.
			self.OnLocationResult(result);
		}

		[Register("onLocationResult", "(Lcom/galvorio/hms/location/LocationResult;)V", "GetOnLocationResult_Lcom_galvorio_hms_location_LocationResult_Handler")]
		public virtual unsafe void OnLocationResult(Galvorio.Hms.Location.LocationResult p0)
		{
			const string id = "onLocationResult.(Lcom/galvorio/hms/location/LocationResult;)V";

			try
			{
				JniArgumentValue* args = stackalloc JniArgumentValue[1];
				args[0] = new JniArgumentValue(p0 == null ? IntPtr.Zero : p0.Handle);
				// Forwards to the Java implementation; a null result is sent as a null reference.
				_members.InstanceMethods.InvokeVirtualVoidMethod(id, this, args);
			}
			finally
			{
				System.GC.KeepAlive(p0);
			}
		}
	}
}

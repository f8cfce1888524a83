/*
 * Exposes a Java fused-location client to C# through JNI. Each binding method packs its arguments
 * into a JniArgumentValue buffer, calls the Java method of the same name through the shared
 * _members table, and wraps the returned Java task object in a managed peer. The *Async methods
 * sit on top of those calls and await each Java task through CastTask, so callers get one .NET
 * task per request. The static cb_ fields, Get...Handler methods and n_ methods work in the other
 * direction: when Java calls one of these methods on an object whose managed type overrides it,
 * the handler's delegate finds the managed peer, calls the virtual member, and returns a local JNI
 * reference to the result. Every JNI access goes through _members, which is built once for the
 * class.
 */
using System;
using Android.Runtime;
using System.Threading.Tasks;
using Java.Interop;
using HLocation = Galvorio.Hms.Location.HWLocation;
using Android.Locations;
using Android.App;
using Android.OS;
using Com.Galvorio.Hms.Support.Api.Entity.Location.Offlinelocation;

namespace Galvorio.Hms.Location
{
	/// <summary>
	/// Binds this type to an existing Java class by its JNI name. DoNotGenerateAcw keeps the build
	/// from emitting a Java wrapper class for it, so the named Java class must already be present
	/// at runtime.
	/// </summary>
	[Android.Runtime.Register ("com/galvorio/hms/location/FusedLocationProviderClient", DoNotGenerateAcw = true)]
	public class FusedLocationProviderClient : global::Java.Lang.Object
	{
		/// <summary>
		/// Mirrors the Java constant named in the attribute. Because it is a C# const, its value is
		/// copied into each caller when that caller is built, so editing it here does not change
		/// what the Java side reads.
		/// </summary>
		[Android.Runtime.Register ("KEY_MOCK_LOCATION")] // def: java.lang.String
		public const string KeyMockLocation = "mockLocation";
		[Android.Runtime.Register ("KEY_VERTICAL_ACCURACY")] // def: java.lang.String
		public const string KeyVerticalAccuracy = "verticalAccuracy";

		/// <summary>
		/// Each cb_ field caches the marshalling delegate that its Get...Handler method builds on
		/// first request. This gives one delegate per Java method for the whole process. Every
		/// field starts null and is filled only when the runtime asks for that handler.
		/// </summary>
		static Delegate cb_getLastLocation;
		static Delegate cb_getLocationAvailability;
		static Delegate cb_disableBackgroundLocation;
		static Delegate cb_enableBackgroundLocation_ILandroid_app_Notification_;
		static Delegate cb_flushLocations;
		static Delegate cb_getLastLocationWithAddress_Lcom_galvorio_hms_location_LocationRequest_;
		static Delegate cb_getOfflineLocation_Lcom_galvorio_hms_support_api_entity_location_offlinelocation_OfflineLocationRequest_;
		static Delegate cb_removeLocationUpdates_Landroid_app_PendingIntent_;
		static Delegate cb_removeLocationUpdates_Lcom_galvorio_hms_location_LocationCallback_;
		static Delegate cb_requestLocationUpdates_Lcom_galvorio_hms_location_LocationRequest_Landroid_app_PendingIntent_;
		static Delegate cb_requestLocationUpdates_Lcom_galvorio_hms_location_LocationRequest_Lcom_galvorio_hms_location_LocationCallback_Landroid_os_Looper_;
		static Delegate cb_requestLocationUpdatesEx_Lcom_galvorio_hms_location_LocationRequest_Lcom_galvorio_hms_location_LocationCallback_Landroid_os_Looper_;
		static Delegate cb_setMockLocation_Landroid_location_Location_;
		static Delegate cb_setMockMode_Z;

		/// <summary>
		/// Awaits the Java task returned by DisableBackgroundLocation, adapted by CastTask. The
		/// returned .NET task finishes when that await does, and any exception raised while
		/// awaiting comes out here.
		/// </summary>
		public async Task DisableBackgroundLocationAsync ()
		{
			await this.DisableBackgroundLocation ().CastTask ();
		}

		/// <summary>
		/// id and notification go unchanged to EnableBackgroundLocation, where id is marshalled as
		/// a JNI int and notification as its handle (or a JNI null).
		/// </summary>
		public async Task EnableBackgroundLocationAsync (int id, Android.App.Notification notification)
		{
			await this.EnableBackgroundLocation (id, notification).CastTask ();
		}

		public async Task FlushLocationsAsync ()
		{
			await this.FlushLocations ().CastTask ();
		}

		/// <summary>
		/// Reads the LastLocation property, which makes a fresh Java call on every read, and awaits
		/// the task's result typed as an Android Location.
		/// </summary>
		public async Task<Android.Locations.Location> GetLastLocationAsync ()
		{
			return await this.LastLocation.CastTask<Android.Locations.Location> ();
		}

		/// <summary>
		/// Same shape as GetLastLocationAsync, but goes through the LocationAvailability property
		/// and types the awaited result as LocationAvailability.
		/// </summary>
		public async Task<LocationAvailability> GetLocationAvailabilityAsync ()
		{
			return await this.LocationAvailability.CastTask<LocationAvailability> ();
		}

		/// <summary>
		/// This overload and the PendingIntent one below take one argument each, so a bare null
		/// literal is ambiguous in C# and will not compile. Callers passing null must cast it to
		/// pick an overload.
		/// </summary>
		public async Task RemoveLocationUpdatesAsync (LocationCallback callback)
		{
			await this.RemoveLocationUpdates (callback).CastTask ();
		}

		/// <summary>
		/// Chooses the removeLocationUpdates Java overload that takes a PendingIntent, matching
		/// requests made with RequestLocationUpdatesAsync(request, callbackIntent).
		/// </summary>
		public async Task RemoveLocationUpdatesAsync (PendingIntent callbackIntent)
		{
			await this.RemoveLocationUpdates (callbackIntent).CastTask ();
		}

		/// <summary>
		/// Wraps the three-argument RequestLocationUpdates. The looper is passed through as its
		/// handle, and a null looper becomes a JNI null.
		/// </summary>
		public async Task RequestLocationUpdatesAsync (LocationRequest request, LocationCallback callback, Looper looper)
		{
			await this.RequestLocationUpdates (request, callback, looper).CastTask ();
		}

		/// <summary>
		/// Two-argument form that delivers through a PendingIntent instead of a callback and
		/// looper. It differs from the callback form by arity, so overload choice is never
		/// ambiguous.
		/// </summary>
		public async Task RequestLocationUpdatesAsync (LocationRequest request, PendingIntent callbackIntent)
		{
			await this.RequestLocationUpdates (request, callbackIntent).CastTask ();
		}

		/// <summary>
		/// Wraps requestLocationUpdatesEx, which takes the same three argument types as
		/// RequestLocationUpdates but binds to a separately named Java method.
		/// </summary>
		public async Task RequestLocationUpdatesExAsync (LocationRequest request, LocationCallback callback, Looper looper)
		{
			await this.RequestLocationUpdatesEx (request, callback, looper).CastTask ();
		}

		/// <summary>
		/// The bool is marshalled as a JNI boolean by SetMockMode, and the returned task is
		/// awaited.
		/// </summary>
		public async Task SetMockModeAsync (bool isMockMode)
		{
			await this.SetMockMode (isMockMode).CastTask ();
		}

		/// <summary>
		/// Awaits the task from SetMockLocation. A null mockLocation reaches Java as a JNI null.
		/// </summary>
		public async Task SetMockLocationAsync (Android.Locations.Location mockLocation)
		{
			await this.SetMockLocation (mockLocation).CastTask ();
		}

		/// <summary>
		/// Awaits GetLastLocationWithAddress and types the result as HWLocation through the
		/// HLocation alias declared among the using directives.
		/// </summary>
		public async Task<HLocation> GetLastLocationWithAddressAsync (LocationRequest request)
		{
			return await this.GetLastLocationWithAddress (request).CastTask<HLocation> ();
		}

		/// <summary>
		/// Returns the raw JNI class handle that _members holds for the bound Java class. It is
		/// internal, so other code in this assembly can look up the class without an instance.
		/// </summary>
		internal static IntPtr class_ref {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		/// <summary>
		/// Gives the Java.Lang.Object base this class's member table, so the base's JNI calls
		/// resolve against the right Java class. It is hidden from the debugger and from
		/// IntelliSense.
		/// </summary>
		[System.Diagnostics.DebuggerBrowsable (System.Diagnostics.DebuggerBrowsableState.Never)]
		[System.ComponentModel.EditorBrowsable (System.ComponentModel.EditorBrowsableState.Never)]
		public override JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		/// <summary>
		/// Reports the bound Java class handle, taken from the same _members table as class_ref.
		/// </summary>
		[System.Diagnostics.DebuggerBrowsable (System.Diagnostics.DebuggerBrowsableState.Never)]
		[System.ComponentModel.EditorBrowsable (System.ComponentModel.EditorBrowsableState.Never)]
		protected override IntPtr ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		/// <summary>
		/// Reports the managed type that _members was built for, which is
		/// FusedLocationProviderClient itself.
		/// </summary>
		[System.Diagnostics.DebuggerBrowsable (System.Diagnostics.DebuggerBrowsableState.Never)]
		[System.ComponentModel.EditorBrowsable (System.ComponentModel.EditorBrowsableState.Never)]
		protected override Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Wraps a Java reference that already exists instead of creating a new Java object.
		/// transfer decides whether this wrapper takes ownership of that reference.
		/// </summary>
		protected FusedLocationProviderClient (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		/// <summary>
		/// Registers this constructor against the Java constructor that takes an Activity. An
		/// Activity argument binds here rather than to the Context overload, because Activity
		/// derives from Context and is the more specific match.
		/// </summary>
		[Android.Runtime.Register (".ctor", "(Landroid/app/Activity;)V", "")]
		public unsafe FusedLocationProviderClient (Activity p0) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			const string signature = "(Landroid/app/Activity;)V";

			// A handle that is already set means this object is being created for an existing Java
			// instance. Returning here avoids making a second Java object.
			if (Handle != IntPtr.Zero)
				return;

			try {
				// One stack slot holds the single constructor argument. A null p0 is sent as a JNI
				// null.
				JniArgumentValue* args = stackalloc JniArgumentValue [1];
				args [0] = new JniArgumentValue (p0 == null ? IntPtr.Zero : p0.Handle);
				// GetType() is passed so that a managed subclass creates its own Java peer class
				// instead of the base Java class.
				var reference = _members.InstanceMethods.StartCreateInstance (signature, GetType (), args);
				// Binds this managed object to the new Java object before the Java constructor
				// runs. TransferLocalRef makes the wrapper responsible for releasing the local
				// reference.
				SetHandle (reference.Handle, JniHandleOwnership.TransferLocalRef);
				// Runs the Java constructor with the same argument buffer, completing the two-step
				// creation that StartCreateInstance began.
				_members.InstanceMethods.FinishCreateInstance (signature, this, args);
			} finally {
				// Only p0's raw handle is in the buffer, so KeepAlive stops p0 from being
				// collected, and its handle released, before the JNI calls above return.
				GC.KeepAlive (p0);
			}
		}

		/// <summary>
		/// Same creation sequence as the Activity overload, registered against the Java constructor
		/// that takes a Context.
		/// </summary>
		[Android.Runtime.Register (".ctor", "(Landroid/content/Context;)V", "")]
		public unsafe FusedLocationProviderClient (Android.Content.Context p0) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			const string signature = "(Landroid/content/Context;)V";

			if (Handle != IntPtr.Zero)
				return;

			try {
				JniArgumentValue* args = stackalloc JniArgumentValue [1];
				args [0] = new JniArgumentValue (p0 == null ? IntPtr.Zero : p0.Handle);
				var reference = _members.InstanceMethods.StartCreateInstance (signature, GetType (), args);
				SetHandle (reference.Handle, JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance (signature, this, args);
			} finally {
				GC.KeepAlive (p0);
			}
		}

		/// <summary>
		/// The runtime finds this method by the name given in LastLocation's Register attribute. It
		/// builds the delegate for n_GetLastLocation once and then reuses it.
		/// </summary>
		static Delegate GetGetLastLocationHandler ()
		{
			if (cb_getLastLocation == null)
				cb_getLastLocation = JNINativeWrapper.CreateDelegate (new global::_JniMarshal_PP_L (n_GetLastLocation));
			return cb_getLastLocation;
		}

		/// <summary>
		/// Called from Java when the Java getter runs on an object whose managed type overrides
		/// LastLocation. DoNotTransfer is used because Java still owns native__this.
		/// </summary>
		static IntPtr n_GetLastLocation (IntPtr jnienv, IntPtr native__this)
		{
			var client = global::Java.Lang.Object.GetObject<FusedLocationProviderClient> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Calls the virtual property, so any override runs, and hands Java a new local
			// reference to the resulting task.
			return JNIEnv.ToLocalJniHandle (client.LastLocation);
		}

		/// <summary>
		/// Nothing is cached: every read performs a new Java getLastLocation call and returns a new
		/// wrapper.
		/// </summary>
		public virtual unsafe global::Galvorio.Hmf.Tasks.Task LastLocation {
			[Android.Runtime.Register ("getLastLocation", "()Lcom/galvorio/hmf/tasks/Task;", "GetGetLastLocationHandler")]
			get {
				// Passes null for the arguments because the Java getter takes none. The string
				// joins the method name with its JNI signature.
				var reference = _members.InstanceMethods.InvokeVirtualObjectMethod ("getLastLocation.()Lcom/galvorio/hmf/tasks/Task;", this, null);
				// The local reference returned by JNI is handed to the wrapper with
				// TransferLocalRef, so it is released through that wrapper rather than left
				// dangling.
				return global::Java.Lang.Object.GetObject<global::Galvorio.Hmf.Tasks.Task> (reference.Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		static Delegate GetGetLocationAvailabilityHandler ()
		{
			if (cb_getLocationAvailability == null)
				cb_getLocationAvailability = JNINativeWrapper.CreateDelegate (new global::_JniMarshal_PP_L (n_GetLocationAvailability));
			return cb_getLocationAvailability;
		}

		static IntPtr n_GetLocationAvailability (IntPtr jnienv, IntPtr native__this)
		{
			var client = global::Java.Lang.Object.GetObject<FusedLocationProviderClient> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Reads the LocationAvailability property virtually, so an override in a managed
			// subclass supplies the task returned to Java.
			return JNIEnv.ToLocalJniHandle (client.LocationAvailability);
		}

		/// <summary>
		/// Like LastLocation, this getter makes a new Java call on each read.
		/// </summary>
		public virtual unsafe global::Galvorio.Hmf.Tasks.Task LocationAvailability {
			[Android.Runtime.Register ("getLocationAvailability", "()Lcom/galvorio/hmf/tasks/Task;", "GetGetLocationAvailabilityHandler")]
			get {
				var reference = _members.InstanceMethods.InvokeVirtualObjectMethod ("getLocationAvailability.()Lcom/galvorio/hmf/tasks/Task;", this, null);
				return global::Java.Lang.Object.GetObject<global::Galvorio.Hmf.Tasks.Task> (reference.Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		static Delegate GetDisableBackgroundLocationHandler ()
		{
			if (cb_disableBackgroundLocation == null)
				cb_disableBackgroundLocation = JNINativeWrapper.CreateDelegate (new global::_JniMarshal_PP_L (n_DisableBackgroundLocation));
			return cb_disableBackgroundLocation;
		}

		static IntPtr n_DisableBackgroundLocation (IntPtr jnienv, IntPtr native__this)
		{
			var client = global::Java.Lang.Object.GetObject<FusedLocationProviderClient> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Forwards to the virtual DisableBackgroundLocation, so a managed override decides
			// which task Java receives.
			return JNIEnv.ToLocalJniHandle (client.DisableBackgroundLocation ());
		}

		[Android.Runtime.Register ("disableBackgroundLocation", "()Lcom/galvorio/hmf/tasks/Task;", "GetDisableBackgroundLocationHandler")]
		public virtual unsafe global::Galvorio.Hmf.Tasks.Task DisableBackgroundLocation ()
		{
			// Takes no arguments, so no buffer or KeepAlive is needed.
			var reference = _members.InstanceMethods.InvokeVirtualObjectMethod ("disableBackgroundLocation.()Lcom/galvorio/hmf/tasks/Task;", this, null);
			return global::Java.Lang.Object.GetObject<global::Galvorio.Hmf.Tasks.Task> (reference.Handle, JniHandleOwnership.TransferLocalRef);
		}

		static Delegate GetEnableBackgroundLocation_ILandroid_app_Notification_Handler ()
		{
			if (cb_enableBackgroundLocation_ILandroid_app_Notification_ == null)
				cb_enableBackgroundLocation_ILandroid_app_Notification_ = JNINativeWrapper.CreateDelegate (new global::_JniMarshal_PPIL_L (n_EnableBackgroundLocation_ILandroid_app_Notification_));
			return cb_enableBackgroundLocation_ILandroid_app_Notification_;
		}

		/// <summary>
		/// p0 arrives as a plain int and is passed on unchanged. Only the notification handle needs
		/// to be wrapped into a managed object.
		/// </summary>
		static IntPtr n_EnableBackgroundLocation_ILandroid_app_Notification_ (IntPtr jnienv, IntPtr native__this, int p0, IntPtr native_p1)
		{
			var client = global::Java.Lang.Object.GetObject<FusedLocationProviderClient> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// DoNotTransfer because the notification reference belongs to the Java caller and
			// stays valid only for the duration of this call.
			var notification = global::Java.Lang.Object.GetObject<Android.App.Notification> (native_p1, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.ToLocalJniHandle (client.EnableBackgroundLocation (p0, notification));
		}

		[Android.Runtime.Register ("enableBackgroundLocation", "(ILandroid/app/Notification;)Lcom/galvorio/hmf/tasks/Task;", "GetEnableBackgroundLocation_ILandroid_app_Notification_Handler")]
		public virtual unsafe global::Galvorio.Hmf.Tasks.Task EnableBackgroundLocation (int p0, Android.App.Notification p1)
		{
			try {
				// Two slots: slot 0 holds the int by value and slot 1 holds the notification
				// handle, in the order the JNI signature lists them.
				JniArgumentValue* args = stackalloc JniArgumentValue [2];
				args [0] = new JniArgumentValue (p0);
				args [1] = new JniArgumentValue (p1 == null ? IntPtr.Zero : p1.Handle);
				var reference = _members.InstanceMethods.InvokeVirtualObjectMethod ("enableBackgroundLocation.(ILandroid/app/Notification;)Lcom/galvorio/hmf/tasks/Task;", this, args);
				return global::Java.Lang.Object.GetObject<global::Galvorio.Hmf.Tasks.Task> (reference.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				// Only p1 is kept alive; p0 is a value copied into the buffer and holds no handle.
				GC.KeepAlive (p1);
			}
		}

		static Delegate GetFlushLocationsHandler ()
		{
			if (cb_flushLocations == null)
				cb_flushLocations = JNINativeWrapper.CreateDelegate (new global::_JniMarshal_PP_L (n_FlushLocations));
			return cb_flushLocations;
		}

		static IntPtr n_FlushLocations (IntPtr jnienv, IntPtr native__this)
		{
			var client = global::Java.Lang.Object.GetObject<FusedLocationProviderClient> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.ToLocalJniHandle (client.FlushLocations ());
		}

		[Android.Runtime.Register ("flushLocations", "()Lcom/galvorio/hmf/tasks/Task;", "GetFlushLocationsHandler")]
		public virtual unsafe global::Galvorio.Hmf.Tasks.Task FlushLocations ()
		{
			var reference = _members.InstanceMethods.InvokeVirtualObjectMethod ("flushLocations.()Lcom/galvorio/hmf/tasks/Task;", this, null);
			return global::Java.Lang.Object.GetObject<global::Galvorio.Hmf.Tasks.Task> (reference.Handle, JniHandleOwnership.TransferLocalRef);
		}

		static Delegate GetGetLastLocationWithAddress_Lcom_galvorio_hms_location_LocationRequest_Handler ()
		{
			if (cb_getLastLocationWithAddress_Lcom_galvorio_hms_location_LocationRequest_ == null)
				cb_getLastLocationWithAddress_Lcom_galvorio_hms_location_LocationRequest_ = JNINativeWrapper.CreateDelegate (new global::_JniMarshal_PPL_L (n_GetLastLocationWithAddress_Lcom_galvorio_hms_location_LocationRequest_));
			return cb_getLastLocationWithAddress_Lcom_galvorio_hms_location_LocationRequest_;
		}

		static IntPtr n_GetLastLocationWithAddress_Lcom_galvorio_hms_location_LocationRequest_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			var client = global::Java.Lang.Object.GetObject<FusedLocationProviderClient> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Wraps the incoming request without taking ownership before calling the virtual
			// GetLastLocationWithAddress.
			var request = global::Java.Lang.Object.GetObject<LocationRequest> (native_p0, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.ToLocalJniHandle (client.GetLastLocationWithAddress (request));
		}

		[Android.Runtime.Register ("getLastLocationWithAddress", "(Lcom/galvorio/hms/location/LocationRequest;)Lcom/galvorio/hmf/tasks/Task;", "GetGetLastLocationWithAddress_Lcom_galvorio_hms_location_LocationRequest_Handler")]
		public virtual unsafe global::Galvorio.Hmf.Tasks.Task GetLastLocationWithAddress (LocationRequest p0)
		{
			try {
				JniArgumentValue* args = stackalloc JniArgumentValue [1];
				// A null request is sent as a JNI null. How the Java method treats it is decided
				// on the Java side.
				args [0] = new JniArgumentValue (p0 == null ? IntPtr.Zero : p0.Handle);
				var reference = _members.InstanceMethods.InvokeVirtualObjectMethod ("getLastLocationWithAddress.(Lcom/galvorio/hms/location/LocationRequest;)Lcom/galvorio/hmf/tasks/Task;", this, args);
				return global::Java.Lang.Object.GetObject<global::Galvorio.Hmf.Tasks.Task> (reference.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				GC.KeepAlive (p0);
			}
		}

		static Delegate GetGetOfflineLocation_Lcom_galvorio_hms_support_api_entity_location_offlinelocation_OfflineLocationRequest_Handler ()
		{
			if (cb_getOfflineLocation_Lcom_galvorio_hms_support_api_entity_location_offlinelocation_OfflineLocationRequest_ == null)
				cb_getOfflineLocation_Lcom_galvorio_hms_support_api_entity_location_offlinelocation_OfflineLocationRequest_ = JNINativeWrapper.CreateDelegate (new global::_JniMarshal_PPL_L (n_GetOfflineLocation_Lcom_galvorio_hms_support_api_entity_location_offlinelocation_OfflineLocationRequest_));
			return cb_getOfflineLocation_Lcom_galvorio_hms_support_api_entity_location_offlinelocation_OfflineLocationRequest_;
		}

		static IntPtr n_GetOfflineLocation_Lcom_galvorio_hms_support_api_entity_location_offlinelocation_OfflineLocationRequest_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			var client = global::Java.Lang.Object.GetObject<FusedLocationProviderClient> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// The request is wrapped as an OfflineLocationRequest, the type imported from the
			// offline-location namespace at the top.
			var request = global::Java.Lang.Object.GetObject<OfflineLocationRequest> (native_p0, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.ToLocalJniHandle (client.GetOfflineLocation (request));
		}

		[Android.Runtime.Register ("getOfflineLocation", "(Lcom/galvorio/hms/support/api/entity/location/offlinelocation/OfflineLocationRequest;)Lcom/galvorio/hmf/tasks/Task;", "GetGetOfflineLocation_Lcom_galvorio_hms_support_api_entity_location_offlinelocation_OfflineLocationRequest_Handler")]
		public virtual unsafe global::Galvorio.Hmf.Tasks.Task GetOfflineLocation (OfflineLocationRequest p0)
		{
			try {
				JniArgumentValue* args = stackalloc JniArgumentValue [1];
				// Same single-argument marshalling as the other request methods, aimed at the Java
				// getOfflineLocation method.
				args [0] = new JniArgumentValue (p0 == null ? IntPtr.Zero : p0.Handle);
				var reference = _members.InstanceMethods.InvokeVirtualObjectMethod ("getOfflineLocation.(Lcom/galvorio/hms/support/api/entity/location/offlinelocation/OfflineLocationRequest;)Lcom/galvorio/hmf/tasks/Task;", this, args);
				return global::Java.Lang.Object.GetObject<global::Galvorio.Hmf.Tasks.Task> (reference.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				GC.KeepAlive (p0);
			}
		}

		static Delegate GetRemoveLocationUpdates_Landroid_app_PendingIntent_Handler ()
		{
			if (cb_removeLocationUpdates_Landroid_app_PendingIntent_ == null)
				cb_removeLocationUpdates_Landroid_app_PendingIntent_ = JNINativeWrapper.CreateDelegate (new global::_JniMarshal_PPL_L (n_RemoveLocationUpdates_Landroid_app_PendingIntent_));
			return cb_removeLocationUpdates_Landroid_app_PendingIntent_;
		}

		static IntPtr n_RemoveLocationUpdates_Landroid_app_PendingIntent_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			var client = global::Java.Lang.Object.GetObject<FusedLocationProviderClient> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// The PendingIntent argument is wrapped without ownership and passed to the matching
			// RemoveLocationUpdates overload.
			var callbackIntent = global::Java.Lang.Object.GetObject<PendingIntent> (native_p0, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.ToLocalJniHandle (client.RemoveLocationUpdates (callbackIntent));
		}

		/// <summary>
		/// Shares the Java name removeLocationUpdates with the LocationCallback overload below. The
		/// JNI signature string is what selects this one.
		/// </summary>
		[Android.Runtime.Register ("removeLocationUpdates", "(Landroid/app/PendingIntent;)Lcom/galvorio/hmf/tasks/Task;", "GetRemoveLocationUpdates_Landroid_app_PendingIntent_Handler")]
		public virtual unsafe global::Galvorio.Hmf.Tasks.Task RemoveLocationUpdates (PendingIntent p0)
		{
			try {
				JniArgumentValue* args = stackalloc JniArgumentValue [1];
				args [0] = new JniArgumentValue (p0 == null ? IntPtr.Zero : p0.Handle);
				var reference = _members.InstanceMethods.InvokeVirtualObjectMethod ("removeLocationUpdates.(Landroid/app/PendingIntent;)Lcom/galvorio/hmf/tasks/Task;", this, args);
				return global::Java.Lang.Object.GetObject<global::Galvorio.Hmf.Tasks.Task> (reference.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				GC.KeepAlive (p0);
			}
		}

		static Delegate GetRemoveLocationUpdates_Lcom_galvorio_hms_location_LocationCallback_Handler ()
		{
			if (cb_removeLocationUpdates_Lcom_galvorio_hms_location_LocationCallback_ == null)
				cb_removeLocationUpdates_Lcom_galvorio_hms_location_LocationCallback_ = JNINativeWrapper.CreateDelegate (new global::_JniMarshal_PPL_L (n_RemoveLocationUpdates_Lcom_galvorio_hms_location_LocationCallback_));
			return cb_removeLocationUpdates_Lcom_galvorio_hms_location_LocationCallback_;
		}

		static IntPtr n_RemoveLocationUpdates_Lcom_galvorio_hms_location_LocationCallback_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			var client = global::Java.Lang.Object.GetObject<FusedLocationProviderClient> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Wraps the callback and dispatches to the LocationCallback overload of
			// RemoveLocationUpdates.
			var callback = global::Java.Lang.Object.GetObject<LocationCallback> (native_p0, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.ToLocalJniHandle (client.RemoveLocationUpdates (callback));
		}

		[Android.Runtime.Register ("removeLocationUpdates", "(Lcom/galvorio/hms/location/LocationCallback;)Lcom/galvorio/hmf/tasks/Task;", "GetRemoveLocationUpdates_Lcom_galvorio_hms_location_LocationCallback_Handler")]
		public virtual unsafe global::Galvorio.Hmf.Tasks.Task RemoveLocationUpdates (LocationCallback p0)
		{
			try {
				JniArgumentValue* args = stackalloc JniArgumentValue [1];
				// The callback's handle is what Java compares when removing updates, so it must be
				// the same managed peer used in RequestLocationUpdates.
				args [0] = new JniArgumentValue (p0 == null ? IntPtr.Zero : p0.Handle);
				var reference = _members.InstanceMethods.InvokeVirtualObjectMethod ("removeLocationUpdates.(Lcom/galvorio/hms/location/LocationCallback;)Lcom/galvorio/hmf/tasks/Task;", this, args);
				return global::Java.Lang.Object.GetObject<global::Galvorio.Hmf.Tasks.Task> (reference.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				GC.KeepAlive (p0);
			}
		}

		static Delegate GetRequestLocationUpdates_Lcom_galvorio_hms_location_LocationRequest_Landroid_app_PendingIntent_Handler ()
		{
			if (cb_requestLocationUpdates_Lcom_galvorio_hms_location_LocationRequest_Landroid_app_PendingIntent_ == null)
				cb_requestLocationUpdates_Lcom_galvorio_hms_location_LocationRequest_Landroid_app_PendingIntent_ = JNINativeWrapper.CreateDelegate (new global::_JniMarshal_PPLL_L (n_RequestLocationUpdates_Lcom_galvorio_hms_location_LocationRequest_Landroid_app_PendingIntent_));
			return cb_requestLocationUpdates_Lcom_galvorio_hms_location_LocationRequest_Landroid_app_PendingIntent_;
		}

		static IntPtr n_RequestLocationUpdates_Lcom_galvorio_hms_location_LocationRequest_Landroid_app_PendingIntent_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, IntPtr native_p1)
		{
			var client = global::Java.Lang.Object.GetObject<FusedLocationProviderClient> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Arguments are wrapped in signature order: request first, then callbackIntent.
			var request = global::Java.Lang.Object.GetObject<LocationRequest> (native_p0, JniHandleOwnership.DoNotTransfer);
			var callbackIntent = global::Java.Lang.Object.GetObject<PendingIntent> (native_p1, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.ToLocalJniHandle (client.RequestLocationUpdates (request, callbackIntent));
		}

		[Android.Runtime.Register ("requestLocationUpdates", "(Lcom/galvorio/hms/location/LocationRequest;Landroid/app/PendingIntent;)Lcom/galvorio/hmf/tasks/Task;", "GetRequestLocationUpdates_Lcom_galvorio_hms_location_LocationRequest_Landroid_app_PendingIntent_Handler")]
		public virtual unsafe global::Galvorio.Hmf.Tasks.Task RequestLocationUpdates (LocationRequest p0, PendingIntent p1)
		{
			try {
				// The buffer slots must follow the JNI signature order, request then
				// PendingIntent. Swapping them would pass the wrong object types to Java.
				JniArgumentValue* args = stackalloc JniArgumentValue [2];
				args [0] = new JniArgumentValue (p0 == null ? IntPtr.Zero : p0.Handle);
				args [1] = new JniArgumentValue (p1 == null ? IntPtr.Zero : p1.Handle);
				var reference = _members.InstanceMethods.InvokeVirtualObjectMethod ("requestLocationUpdates.(Lcom/galvorio/hms/location/LocationRequest;Landroid/app/PendingIntent;)Lcom/galvorio/hmf/tasks/Task;", this, args);
				return global::Java.Lang.Object.GetObject<global::Galvorio.Hmf.Tasks.Task> (reference.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				// Both arguments are kept alive until the Java call has returned, because only
				// their raw handles were placed in the buffer.
				GC.KeepAlive (p0);
				GC.KeepAlive (p1);
			}
		}

		static Delegate GetRequestLocationUpdates_Lcom_galvorio_hms_location_LocationRequest_Lcom_galvorio_hms_location_LocationCallback_Landroid_os_Looper_Handler ()
		{
			if (cb_requestLocationUpdates_Lcom_galvorio_hms_location_LocationRequest_Lcom_galvorio_hms_location_LocationCallback_Landroid_os_Looper_ == null)
				cb_requestLocationUpdates_Lcom_galvorio_hms_location_LocationRequest_Lcom_galvorio_hms_location_LocationCallback_Landroid_os_Looper_ = JNINativeWrapper.CreateDelegate (new global::_JniMarshal_PPLLL_L (n_RequestLocationUpdates_Lcom_galvorio_hms_location_LocationRequest_Lcom_galvorio_hms_location_LocationCallback_Landroid_os_Looper_));
			return cb_requestLocationUpdates_Lcom_galvorio_hms_location_LocationRequest_Lcom_galvorio_hms_location_LocationCallback_Landroid_os_Looper_;
		}

		static IntPtr n_RequestLocationUpdates_Lcom_galvorio_hms_location_LocationRequest_Lcom_galvorio_hms_location_LocationCallback_Landroid_os_Looper_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, IntPtr native_p1, IntPtr native_p2)
		{
			// Unpacks the three JNI references in the order of the Java signature before
			// dispatching to the virtual three-argument method.
			var client = global::Java.Lang.Object.GetObject<FusedLocationProviderClient> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			var request = global::Java.Lang.Object.GetObject<LocationRequest> (native_p0, JniHandleOwnership.DoNotTransfer);
			var callback = global::Java.Lang.Object.GetObject<LocationCallback> (native_p1, JniHandleOwnership.DoNotTransfer);
			var looper = global::Java.Lang.Object.GetObject<Looper> (native_p2, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.ToLocalJniHandle (client.RequestLocationUpdates (request, callback, looper));
		}

		[Android.Runtime.Register ("requestLocationUpdates", "(Lcom/galvorio/hms/location/LocationRequest;Lcom/galvorio/hms/location/LocationCallback;Landroid/os/Looper;)Lcom/galvorio/hmf/tasks/Task;", "GetRequestLocationUpdates_Lcom_galvorio_hms_location_LocationRequest_Lcom_galvorio_hms_location_LocationCallback_Landroid_os_Looper_Handler")]
		public virtual unsafe global::Galvorio.Hmf.Tasks.Task RequestLocationUpdates (LocationRequest p0, LocationCallback p1, Looper p2)
		{
			try {
				// Three slots, for request, callback and looper, in the signature's order. Each
				// null argument becomes a JNI null.
				JniArgumentValue* args = stackalloc JniArgumentValue [3];
				args [0] = new JniArgumentValue (p0 == null ? IntPtr.Zero : p0.Handle);
				args [1] = new JniArgumentValue (p1 == null ? IntPtr.Zero : p1.Handle);
				args [2] = new JniArgumentValue (p2 == null ? IntPtr.Zero : p2.Handle);
				var reference = _members.InstanceMethods.InvokeVirtualObjectMethod ("requestLocationUpdates.(Lcom/galvorio/hms/location/LocationRequest;Lcom/galvorio/hms/location/LocationCallback;Landroid/os/Looper;)Lcom/galvorio/hmf/tasks/Task;", this, args);
				return global::Java.Lang.Object.GetObject<global::Galvorio.Hmf.Tasks.Task> (reference.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				// All three arguments are kept alive through the call, since the buffer holds only
				// their handles.
				GC.KeepAlive (p0);
				GC.KeepAlive (p1);
				GC.KeepAlive (p2);
			}
		}

		static Delegate GetRequestLocationUpdatesEx_Lcom_galvorio_hms_location_LocationRequest_Lcom_galvorio_hms_location_LocationCallback_Landroid_os_Looper_Handler ()
		{
			if (cb_requestLocationUpdatesEx_Lcom_galvorio_hms_location_LocationRequest_Lcom_galvorio_hms_location_LocationCallback_Landroid_os_Looper_ == null)
				cb_requestLocationUpdatesEx_Lcom_galvorio_hms_location_LocationRequest_Lcom_galvorio_hms_location_LocationCallback_Landroid_os_Looper_ = JNINativeWrapper.CreateDelegate (new global::_JniMarshal_PPLLL_L (n_RequestLocationUpdatesEx_Lcom_galvorio_hms_location_LocationRequest_Lcom_galvorio_hms_location_LocationCallback_Landroid_os_Looper_));
			return cb_requestLocationUpdatesEx_Lcom_galvorio_hms_location_LocationRequest_Lcom_galvorio_hms_location_LocationCallback_Landroid_os_Looper_;
		}

		static IntPtr n_RequestLocationUpdatesEx_Lcom_galvorio_hms_location_LocationRequest_Lcom_galvorio_hms_location_LocationCallback_Landroid_os_Looper_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, IntPtr native_p1, IntPtr native_p2)
		{
			// Same unpacking as the requestLocationUpdates handler, but it dispatches to
			// RequestLocationUpdatesEx.
			var client = global::Java.Lang.Object.GetObject<FusedLocationProviderClient> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			var request = global::Java.Lang.Object.GetObject<LocationRequest> (native_p0, JniHandleOwnership.DoNotTransfer);
			var callback = global::Java.Lang.Object.GetObject<LocationCallback> (native_p1, JniHandleOwnership.DoNotTransfer);
			var looper = global::Java.Lang.Object.GetObject<Looper> (native_p2, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.ToLocalJniHandle (client.RequestLocationUpdatesEx (request, callback, looper));
		}

		[Android.Runtime.Register ("requestLocationUpdatesEx", "(Lcom/galvorio/hms/location/LocationRequest;Lcom/galvorio/hms/location/LocationCallback;Landroid/os/Looper;)Lcom/galvorio/hmf/tasks/Task;", "GetRequestLocationUpdatesEx_Lcom_galvorio_hms_location_LocationRequest_Lcom_galvorio_hms_location_LocationCallback_Landroid_os_Looper_Handler")]
		public virtual unsafe global::Galvorio.Hmf.Tasks.Task RequestLocationUpdatesEx (LocationRequest p0, LocationCallback p1, Looper p2)
		{
			try {
				// Identical marshalling to RequestLocationUpdates. Only the Java method name in
				// the lookup string differs.
				JniArgumentValue* args = stackalloc JniArgumentValue [3];
				args [0] = new JniArgumentValue (p0 == null ? IntPtr.Zero : p0.Handle);
				args [1] = new JniArgumentValue (p1 == null ? IntPtr.Zero : p1.Handle);
				args [2] = new JniArgumentValue (p2 == null ? IntPtr.Zero : p2.Handle);
				var reference = _members.InstanceMethods.InvokeVirtualObjectMethod ("requestLocationUpdatesEx.(Lcom/galvorio/hms/location/LocationRequest;Lcom/galvorio/hms/location/LocationCallback;Landroid/os/Looper;)Lcom/galvorio/hmf/tasks/Task;", this, args);
				return global::Java.Lang.Object.GetObject<global::Galvorio.Hmf.Tasks.Task> (reference.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				GC.KeepAlive (p0);
				GC.KeepAlive (p1);
				GC.KeepAlive (p2);
			}
		}

		static Delegate GetSetMockLocation_Landroid_location_Location_Handler ()
		{
			if (cb_setMockLocation_Landroid_location_Location_ == null)
				cb_setMockLocation_Landroid_location_Location_ = JNINativeWrapper.CreateDelegate (new global::_JniMarshal_PPL_L (n_SetMockLocation_Landroid_location_Location_));
			return cb_setMockLocation_Landroid_location_Location_;
		}

		static IntPtr n_SetMockLocation_Landroid_location_Location_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			var client = global::Java.Lang.Object.GetObject<FusedLocationProviderClient> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Wraps the incoming android.location.Location reference as the framework Location
			// type before calling SetMockLocation.
			var mockLocation = global::Java.Lang.Object.GetObject<Android.Locations.Location> (native_p0, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.ToLocalJniHandle (client.SetMockLocation (mockLocation));
		}

		[Android.Runtime.Register ("setMockLocation", "(Landroid/location/Location;)Lcom/galvorio/hmf/tasks/Task;", "GetSetMockLocation_Landroid_location_Location_Handler")]
		public virtual unsafe global::Galvorio.Hmf.Tasks.Task SetMockLocation (Android.Locations.Location p0)
		{
			try {
				JniArgumentValue* args = stackalloc JniArgumentValue [1];
				// A null location is sent as a JNI null.
				args [0] = new JniArgumentValue (p0 == null ? IntPtr.Zero : p0.Handle);
				var reference = _members.InstanceMethods.InvokeVirtualObjectMethod ("setMockLocation.(Landroid/location/Location;)Lcom/galvorio/hmf/tasks/Task;", this, args);
				return global::Java.Lang.Object.GetObject<global::Galvorio.Hmf.Tasks.Task> (reference.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				GC.KeepAlive (p0);
			}
		}

		static Delegate GetSetMockMode_ZHandler ()
		{
			if (cb_setMockMode_Z == null)
				cb_setMockMode_Z = JNINativeWrapper.CreateDelegate (new global::_JniMarshal_PPZ_L (n_SetMockMode_Z));
			return cb_setMockMode_Z;
		}

		static IntPtr n_SetMockMode_Z (IntPtr jnienv, IntPtr native__this, bool p0)
		{
			// The bool from Java arrives already converted and is passed straight to the virtual
			// SetMockMode.
			var client = global::Java.Lang.Object.GetObject<FusedLocationProviderClient> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.ToLocalJniHandle (client.SetMockMode (p0));
		}

		[Android.Runtime.Register ("setMockMode", "(Z)Lcom/galvorio/hmf/tasks/Task;", "GetSetMockMode_ZHandler")]
		public virtual unsafe global::Galvorio.Hmf.Tasks.Task SetMockMode (bool p0)
		{
			// No try/finally is needed here because the only argument is a bool, with no managed
			// object whose handle must stay alive.
			JniArgumentValue* args = stackalloc JniArgumentValue [1];
			args [0] = new JniArgumentValue (p0);
			var reference = _members.InstanceMethods.InvokeVirtualObjectMethod ("setMockMode.(Z)Lcom/galvorio/hmf/tasks/Task;", this, args);
			return global::Java.Lang.Object.GetObject<global::Galvorio.Hmf.Tasks.Task> (reference.Handle, JniHandleOwnership.TransferLocalRef);
		}

		/// <summary>
		/// Member table for every JNI call in this class, keyed by the Java class name and this
		/// managed type. It is static readonly, so it is built once, when the class is first used,
		/// and is shared by all instances.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/galvorio/hms/location/FusedLocationProviderClient", typeof (FusedLocationProviderClient));
	}
}

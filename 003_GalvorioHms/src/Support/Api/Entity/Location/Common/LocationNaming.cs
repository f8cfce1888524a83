/*
 * Exposes a set of string constants, each made of the prefix "location." and an operation name,
 * together with the usual binding plumbing for the Java class they mirror. The constants are C#
 * const fields, so their values are compiled into every assembly that reads them and no JNI call
 * happens on a read; changing a value here only reaches callers once they are rebuilt. The rest of
 * the class, meaning the _members cache, the threshold overrides and the two constructors, matters
 * only when an instance is created or wrapped, which reading a constant never needs. The public
 * constructor allocates a Java object through JNI, while the protected one wraps a Java object the
 * runtime hands over.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Galvorio.Hms.Support.Api.Entity.Location.Common
{
	// Metadata.xml XPath class reference: path="/api/package[@name='com.galvorio.hms.support.api.entity.location.common']/class[@name='LocationNaming']"
	[global::Android.Runtime.Register ("com/galvorio/hms/support/api/entity/location/common/LocationNaming", DoNotGenerateAcw=true)]
	public partial class LocationNaming : global::Java.Lang.Object {

		// Metadata.xml XPath field reference: path="/api/package[@name='com.galvorio.hms.support.api.entity.location.common']/class[@name='LocationNaming']/field[@name='ADD_GEOFENCES']"
		[Register ("ADD_GEOFENCES")]
		public const string AddGeofences = "location.addGeofences";

		// Metadata.xml XPath field reference: path="/api/package[@name='com.galvorio.hms.support.api.entity.location.common']/class[@name='LocationNaming']/field[@name='CHECK_LOCATION_SETTINGS']"
		[Register ("CHECK_LOCATION_SETTINGS")]
		public const string CheckLocationSettings = "location.checkLocationSettings";

		// Metadata.xml XPath field reference: path="/api/package[@name='com.galvorio.hms.support.api.entity.location.common']/class[@name='LocationNaming']/field[@name='DISABLE_BACKGROUND_LOCATION']"
		[Register ("DISABLE_BACKGROUND_LOCATION")]
		public const string DisableBackgroundLocation = "location.disableBackgroundLocation";

		// Metadata.xml XPath field reference: path="/api/package[@name='com.galvorio.hms.support.api.entity.location.common']/class[@name='LocationNaming']/field[@name='ENABLE_BACKGROUND_LOCATION']"
		[Register ("ENABLE_BACKGROUND_LOCATION")]
		public const string EnableBackgroundLocation = "location.enableBackgroundLocation";

		// Metadata.xml XPath field reference: path="/api/package[@name='com.galvorio.hms.support.api.entity.location.common']/class[@name='LocationNaming']/field[@name='FLUSH_LOCATIONS']"
		[Register ("FLUSH_LOCATIONS")]
		public const string FlushLocations = "location.flushLocations";

		// Metadata.xml XPath field reference: path="/api/package[@name='com.galvorio.hms.support.api.entity.location.common']/class[@name='LocationNaming']/field[@name='GET_FROM_LOCATION']"
		[Register ("GET_FROM_LOCATION")]
		public const string GetFromLocation = "location.getFromLocation";

		// Metadata.xml XPath field reference: path="/api/package[@name='com.galvorio.hms.support.api.entity.location.common']/class[@name='LocationNaming']/field[@name='GET_FROM_LOCATION_NAME']"
		[Register ("GET_FROM_LOCATION_NAME")]
		public const string GetFromLocationName = "location.getFromLocationName";

		// Metadata.xml XPath field reference: path="/api/package[@name='com.galvorio.hms.support.api.entity.location.common']/class[@name='LocationNaming']/field[@name='GET_LAST_LOCATION']"
		[Register ("GET_LAST_LOCATION")]
		public const string GetLastLocation = "location.getLastLocation";

		// Metadata.xml XPath field reference: path="/api/package[@name='com.galvorio.hms.support.api.entity.location.common']/class[@name='LocationNaming']/field[@name='GET_LOCATION_AVAILABILITY']"
		[Register ("GET_LOCATION_AVAILABILITY")]
		public const string GetLocationAvailability = "location.getLocationAvailability";

		// Metadata.xml XPath field reference: path="/api/package[@name='com.galvorio.hms.support.api.entity.location.common']/class[@name='LocationNaming']/field[@name='GET_NAVIGATION_CONTEXT_STATE']"
		[Register ("GET_NAVIGATION_CONTEXT_STATE")]
		public const string GetNavigationContextState = "location.getNavigationContextState";

		// Metadata.xml XPath field reference: path="/api/package[@name='com.galvorio.hms.support.api.entity.location.common']/class[@name='LocationNaming']/field[@name='GET_OFFLINE_LOCATION_NAME']"
		[Register ("GET_OFFLINE_LOCATION_NAME")]
		public const string GetOfflineLocationName = "location.getOfflineLocationName";

		// Metadata.xml XPath field reference: path="/api/package[@name='com.galvorio.hms.support.api.entity.location.common']/class[@name='LocationNaming']/field[@name='REMOVE_ACTIVITY_CONVERSION_UPDATES']"
		[Register ("REMOVE_ACTIVITY_CONVERSION_UPDATES")]
		public const string RemoveActivityConversionUpdates = "location.removeActivityConversionUpdates";

		// Metadata.xml XPath field reference: path="/api/package[@name='com.galvorio.hms.support.api.entity.location.common']/class[@name='LocationNaming']/field[@name='REMOVE_ACTIVITY_IDENTIFICATION_UPDATES']"
		[Register ("REMOVE_ACTIVITY_IDENTIFICATION_UPDATES")]
		public const string RemoveActivityIdentificationUpdates = "location.removeActivityIdentificationUpdates";

		// Metadata.xml XPath field reference: path="/api/package[@name='com.galvorio.hms.support.api.entity.location.common']/class[@name='LocationNaming']/field[@name='REMOVE_ACTIVITY_TRANSITION_UPDATES']"
		[Register ("REMOVE_ACTIVITY_TRANSITION_UPDATES")]
		public const string RemoveActivityTransitionUpdates = "location.removeActivityTransitionUpdates";

		// Metadata.xml XPath field reference: path="/api/package[@name='com.galvorio.hms.support.api.entity.location.common']/class[@name='LocationNaming']/field[@name='REMOVE_ACTIVITY_UPDATES']"
		[Register ("REMOVE_ACTIVITY_UPDATES")]
		public const string RemoveActivityUpdates = "location.removeActivityUpdates";

		// Metadata.xml XPath field reference: path="/api/package[@name='com.galvorio.hms.support.api.entity.location.common']/class[@name='LocationNaming']/field[@name='REMOVE_GEOFENCES']"
		[Register ("REMOVE_GEOFENCES")]
		public const string RemoveGeofences = "location.removeGeofences";

		// Metadata.xml XPath field reference: path="/api/package[@name='com.galvorio.hms.support.api.entity.location.common']/class[@name='LocationNaming']/field[@name='REMOVE_LOCATION_UPDATES']"
		[Register ("REMOVE_LOCATION_UPDATES")]
		public const string RemoveLocationUpdates = "location.removeLocationUpdates";

		// Metadata.xml XPath field reference: path="/api/package[@name='com.galvorio.hms.support.api.entity.location.common']/class[@name='LocationNaming']/field[@name='REQUEST_ACTIVITY_CONVERSION_UPDATES']"
		[Register ("REQUEST_ACTIVITY_CONVERSION_UPDATES")]
		public const string RequestActivityConversionUpdates = "location.requestActivityConversionUpdates";

		// Metadata.xml XPath field reference: path="/api/package[@name='com.galvorio.hms.support.api.entity.location.common']/class[@name='LocationNaming']/field[@name='REQUEST_ACTIVITY_IDENTIFICATION_UPDATES']"
		[Register ("REQUEST_ACTIVITY_IDENTIFICATION_UPDATES")]
		public const string RequestActivityIdentificationUpdates = "location.requestActivityIdentificationUpdates";

		// Metadata.xml XPath field reference: path="/api/package[@name='com.galvorio.hms.support.api.entity.location.common']/class[@name='LocationNaming']/field[@name='REQUEST_ACTIVITY_TRANSITION_UPDATES']"
		[Register ("REQUEST_ACTIVITY_TRANSITION_UPDATES")]
		public const string RequestActivityTransitionUpdates = "location.requestActivityTransitionUpdates";

		// Metadata.xml XPath field reference: path="/api/package[@name='com.galvorio.hms.support.api.entity.location.common']/class[@name='LocationNaming']/field[@name='REQUEST_ACTIVITY_UPDATES']"
		[Register ("REQUEST_ACTIVITY_UPDATES")]
		public const string RequestActivityUpdates = "location.requestActivityUpdates";

		// Metadata.xml XPath field reference: path="/api/package[@name='com.galvorio.hms.support.api.entity.location.common']/class[@name='LocationNaming']/field[@name='REQUEST_LOCATION_UPDATES']"
		[Register ("REQUEST_LOCATION_UPDATES")]
		public const string RequestLocationUpdates = "location.requestLocationUpdates";

		// Metadata.xml XPath field reference: path="/api/package[@name='com.galvorio.hms.support.api.entity.location.common']/class[@name='LocationNaming']/field[@name='REQUEST_LOCATION_UPDATES_EX']"
		[Register ("REQUEST_LOCATION_UPDATES_EX")]
		public const string RequestLocationUpdatesEx = "location.requestLocationUpdatesEx";

		// Metadata.xml XPath field reference: path="/api/package[@name='com.galvorio.hms.support.api.entity.location.common']/class[@name='LocationNaming']/field[@name='REQUEST_REPORT_LOCATION']"
		[Register ("REQUEST_REPORT_LOCATION")]
		public const string RequestReportLocation = "location.requestReportLocation";

		// Metadata.xml XPath field reference: path="/api/package[@name='com.galvorio.hms.support.api.entity.location.common']/class[@name='LocationNaming']/field[@name='SET_MOCK_LOCATION']"
		[Register ("SET_MOCK_LOCATION")]
		public const string SetMockLocation = "location.setMockLocation";

		// Metadata.xml XPath field reference: path="/api/package[@name='com.galvorio.hms.support.api.entity.location.common']/class[@name='LocationNaming']/field[@name='SET_MOCK_MODE']"
		[Register ("SET_MOCK_MODE")]
		public const string SetMockMode = "location.setMockMode";

		/// <summary>
		/// Handle of the cached JNI class reference; it hides the base member of the same name, so
		/// code that reads class_ref on this type gets this Java class rather than the base one.
		/// </summary>
		internal static new IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle; 
			}
		}

		/// <summary>
		/// Built once by the static initializer; the JNI name must equal the Java class name with
		/// slashes, and typeof (LocationNaming) ties the cache to this managed type for later
		/// dispatch decisions.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/galvorio/hms/support/api/entity/location/common/LocationNaming", typeof (LocationNaming));

		[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("CodeQuality", "IDE0051:Remove unused private members", Justification = "Some targets don't support automatic property PeerReference whose value is unused")]
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			// Returning the shared cache lets the base Java.Lang.Object machinery resolve members
			// of this Java class instead of its own.
			get { return _members; }
		}

		[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("CodeQuality", "IDE0051:Remove unused private members", Justification = "Some targets don't support automatic property PeerReference whose value is unused")]
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
		protected override IntPtr ThresholdClass {
			// Class handle the runtime compares against when deciding whether a call may bind
			// directly to this Java class.
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("CodeQuality", "IDE0051:Remove unused private members", Justification = "Some targets don't support automatic property PeerReference whose value is unused")]
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
		protected override global::System.Type ThresholdType {
			// Managed type paired with ThresholdClass: an instance whose runtime type equals it is
			// handled as the plain binding, and any other type is handled as a managed subclass.
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Entry point the runtime uses when a Java object of this class reaches managed code;
		/// transfer tells the base whether to take over or leave the given reference.
		/// </summary>
		protected LocationNaming (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		[global::Android.Runtime.Register (".ctor", "()V", "")]
		public unsafe LocationNaming () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// Handle is already set when the Java side created the object first and the runtime is
			// only activating this peer; returning keeps a single Java object per peer.
			if (Handle != IntPtr.Zero)
				return;

			// Both steps below use the signature "()V", which must match the constructor named in
			// the Register attribute above.
			try {
				// StartCreateInstance allocates the Java object for GetType (), so a managed
				// subclass gets its own Java class, and the local reference it returns is owned
				// and released by SetHandle because of TransferLocalRef.
				SetHandle (
						_members.InstanceMethods.StartCreateInstance ("()V", GetType (), null).Handle,
						JniHandleOwnership.TransferLocalRef);
				// Invokes the no-argument Java constructor on the object just allocated; it needs
				// the handle set above, so the two calls keep this order.
				_members.InstanceMethods.FinishCreateInstance ("()V", this, null);
			} finally {
			}
		}
	}
}

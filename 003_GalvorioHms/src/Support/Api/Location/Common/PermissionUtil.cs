/*
 * Wraps a Java class whose static methods each take a Context, and in two cases also a string, and
 * return a Java boolean. Each method packs its arguments into a stack-allocated JNI argument
 * array, invokes the static Java method by name and signature through the _members cache, and
 * returns the result unchanged. String arguments become Java strings first and their local
 * references are freed in a finally block, while Context arguments go in as peer handles and are
 * kept alive until the call ends. None of the methods needs an instance, though a public
 * constructor exists.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Galvorio.Hms.Support.Api.Location.Common
{
	// Metadata.xml XPath class reference: path="/api/package[@name='com.galvorio.hms.support.api.location.common']/class[@name='PermissionUtil']"
	[global::Android.Runtime.Register ("com/galvorio/hms/support/api/location/common/PermissionUtil", DoNotGenerateAcw=true)]
	public partial class PermissionUtil : global::Java.Lang.Object {
		internal static new IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle; 
			}
		}

		/// <summary>
		/// JNI name of the Java class; all five static methods below resolve their method IDs
		/// through this cache.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/galvorio/hms/support/api/location/common/PermissionUtil", typeof (PermissionUtil));

		[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("CodeQuality", "IDE0051:Remove unused private members", Justification = "Some targets don't support automatic property PeerReference whose value is unused")]
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("CodeQuality", "IDE0051:Remove unused private members", Justification = "Some targets don't support automatic property PeerReference whose value is unused")]
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
		protected override IntPtr ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("CodeQuality", "IDE0051:Remove unused private members", Justification = "Some targets don't support automatic property PeerReference whose value is unused")]
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Used by the runtime to wrap an existing Java object; it creates nothing on the Java
		/// side.
		/// </summary>
		protected PermissionUtil (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		[global::Android.Runtime.Register (".ctor", "()V", "")]
		public unsafe PermissionUtil () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// Skips allocation when the Java side already created this object and only the managed
			// peer is being attached.
			if (Handle != IntPtr.Zero)
				return;

			try {
				// GetType () lets a managed subclass get its own Java class; SetHandle takes
				// ownership of the local reference.
				SetHandle (
						_members.InstanceMethods.StartCreateInstance ("()V", GetType (), null).Handle,
						JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance ("()V", this, null);
			} finally {
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.galvorio.hms.support.api.location.common']/class[@name='PermissionUtil']/method[@name='canAccessMockLocation' and count(parameter)=2 and parameter[1][@type='java.lang.String'] and parameter[2][@type='android.content.Context']]"
		[Register ("canAccessMockLocation", "(Ljava/lang/String;Landroid/content/Context;)Z", "")]
		public static unsafe bool CanAccessMockLocation (string? p0, global::Android.Content.Context? p1)
		{
			// Creates a Java string as a local reference, which is freed in the finally block
			// whatever the call does.
			IntPtr native_p0 = JNIEnv.NewString (p0);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				// The string goes first and the Context second here, the reverse of
				// IsPermissionAvailable; the argument array is not type-checked against the
				// signature, so swapped entries compile but break the call.
				__args [0] = new JniArgumentValue (native_p0);
				__args [1] = new JniArgumentValue (p1);
				// A Java exception thrown by the method surfaces in managed code after the call,
				// and the finally block still runs.
				return _members.StaticMethods.InvokeBooleanMethod ("canAccessMockLocation.(Ljava/lang/String;Landroid/content/Context;)Z", __args);
			} finally {
				// Local references are limited per JNI frame, so this one is released at once
				// rather than left for the frame to end.
				JNIEnv.DeleteLocalRef (native_p0);
				// Keeps the Context peer alive until the call returns, since only its raw handle
				// went into the argument array.
				GC.KeepAlive (p1);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.galvorio.hms.support.api.location.common']/class[@name='PermissionUtil']/method[@name='isAppIsInBackground' and count(parameter)=1 and parameter[1][@type='android.content.Context']]"
		[Register ("isAppIsInBackground", "(Landroid/content/Context;)Z", "")]
		public static unsafe bool IsAppIsInBackground (global::Android.Content.Context? p0)
		{
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (p0);
				// Name and signature string must match the Java declaration exactly, because the
				// lookup happens only at runtime.
				return _members.StaticMethods.InvokeBooleanMethod ("isAppIsInBackground.(Landroid/content/Context;)Z", __args);
			} finally {
				GC.KeepAlive (p0);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.galvorio.hms.support.api.location.common']/class[@name='PermissionUtil']/method[@name='isGeofencePermissionAvailable' and count(parameter)=1 and parameter[1][@type='android.content.Context']]"
		[Register ("isGeofencePermissionAvailable", "(Landroid/content/Context;)Z", "")]
		public static unsafe bool IsGeofencePermissionAvailable (global::Android.Content.Context? p0)
		{
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (p0);
				return _members.StaticMethods.InvokeBooleanMethod ("isGeofencePermissionAvailable.(Landroid/content/Context;)Z", __args);
			} finally {
				GC.KeepAlive (p0);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.galvorio.hms.support.api.location.common']/class[@name='PermissionUtil']/method[@name='isLocationPermissionAvailable' and count(parameter)=1 and parameter[1][@type='android.content.Context']]"
		[Register ("isLocationPermissionAvailable", "(Landroid/content/Context;)Z", "")]
		public static unsafe bool IsLocationPermissionAvailable (global::Android.Content.Context? p0)
		{
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (p0);
				return _members.StaticMethods.InvokeBooleanMethod ("isLocationPermissionAvailable.(Landroid/content/Context;)Z", __args);
			} finally {
				GC.KeepAlive (p0);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.galvorio.hms.support.api.location.common']/class[@name='PermissionUtil']/method[@name='isPermissionAvailable' and count(parameter)=2 and parameter[1][@type='android.content.Context'] and parameter[2][@type='java.lang.String']]"
		[Register ("isPermissionAvailable", "(Landroid/content/Context;Ljava/lang/String;)Z", "")]
		public static unsafe bool IsPermissionAvailable (global::Android.Content.Context? p0, string? p1)
		{
			// The string is the second argument here, unlike CanAccessMockLocation, so native_p1
			// goes into slot 1.
			IntPtr native_p1 = JNIEnv.NewString (p1);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue (p0);
				__args [1] = new JniArgumentValue (native_p1);
				return _members.StaticMethods.InvokeBooleanMethod ("isPermissionAvailable.(Landroid/content/Context;Ljava/lang/String;)Z", __args);
			} finally {
				// Frees the Java string even when the call throws, then keeps the Context peer
				// alive up to this point.
				JNIEnv.DeleteLocalRef (native_p1);
				GC.KeepAlive (p0);
			}
		}
	}
}

/*
 * Wraps a Java class with a single static method that takes a string and returns a boolean. The
 * managed string is copied into a new Java string, passed to the static method resolved through
 * _members, and its local reference is released afterwards. Only the protected handle constructor
 * exists, so outside a subclass C# code cannot create an instance; the static method needs none.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Galvorio.Hms.Support.Api.Location.Common
{
	// Metadata.xml XPath class reference: path="/api/package[@name='com.galvorio.hms.support.api.location.common']/class[@name='StringUtil']"
	[global::Android.Runtime.Register ("com/galvorio/hms/support/api/location/common/StringUtil", DoNotGenerateAcw=true)]
	public partial class StringUtil : global::Java.Lang.Object {
		internal static new IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle; 
			}
		}

		/// <summary>
		/// JNI name of the Java class; the static method below resolves its method ID through this
		/// cache.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/galvorio/hms/support/api/location/common/StringUtil", typeof (StringUtil));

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
		/// Used by the runtime to wrap a Java object of this class; it creates no Java object.
		/// </summary>
		protected StringUtil (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.galvorio.hms.support.api.location.common']/class[@name='StringUtil']/method[@name='isNull' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
		[Register ("isNull", "(Ljava/lang/String;)Z", "")]
		public static unsafe bool IsNull (string? p0)
		{
			// Java gets its own copy of the text as a local reference, and the Java method sees
			// that copy rather than the managed string.
			IntPtr native_p0 = JNIEnv.NewString (p0);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_p0);
				// Resolved by name and JNI signature through _members and cached for later calls.
				return _members.StaticMethods.InvokeBooleanMethod ("isNull.(Ljava/lang/String;)Z", __args);
			} finally {
				// Freed in finally so the reference is released even when the Java call throws; no
				// GC.KeepAlive is needed because no managed peer was passed.
				JNIEnv.DeleteLocalRef (native_p0);
			}
		}
	}
}

/*
 * Wraps a Java class that extends android.os.Binder so managed code can create it and call its
 * single static method, which returns an android.os.Bundle. Every JNI call goes through _members,
 * a member cache keyed by the Java class name, and the class_ref, JniPeerMembers, ThresholdClass
 * and ThresholdType members all read from it. Instances come either from the public constructor,
 * which builds a new Java object, or from the protected one, which wraps a Java object that
 * already exists.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Galvorio.Hms.Support.Api.Entity.Location.Binder
{
	// Metadata.xml XPath class reference: path="/api/package[@name='com.galvorio.hms.support.api.entity.location.binder']/class[@name='InnerBinder']"
	[global::Android.Runtime.Register ("com/galvorio/hms/support/api/entity/location/binder/InnerBinder", DoNotGenerateAcw=true)]
	public partial class InnerBinder : global::Android.OS.Binder {
		/// <summary>
		/// Raw handle of the JNI class reference held by _members; new hides the member of the same
		/// name on the base binding.
		/// </summary>
		internal static new IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle; 
			}
		}

		/// <summary>
		/// Method IDs are looked up by name and JNI signature through this cache and reused on
		/// later calls; the string must match the Java class name exactly or the lookup fails.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/galvorio/hms/support/api/entity/location/binder/InnerBinder", typeof (InnerBinder));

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
			// With ThresholdType, lets the binding runtime tell an instance of exactly this type
			// from a managed subclass when it chooses how to dispatch a call.
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("CodeQuality", "IDE0051:Remove unused private members", Justification = "Some targets don't support automatic property PeerReference whose value is unused")]
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Used by the runtime to wrap an existing Java object; transfer says whether this peer
		/// takes over the given reference.
		/// </summary>
		protected InnerBinder (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		[global::Android.Runtime.Register (".ctor", "()V", "")]
		public unsafe InnerBinder () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// A non-zero handle means the Java side already created the object and this
			// constructor only attaches the managed peer, so no second Java object is made.
			if (Handle != IntPtr.Zero)
				return;

			try {
				// GetType () rather than a fixed type lets a managed subclass be created as its
				// own Java class; SetHandle takes ownership of the local reference that comes
				// back.
				SetHandle (
						_members.InstanceMethods.StartCreateInstance ("()V", GetType (), null).Handle,
						JniHandleOwnership.TransferLocalRef);
				// Runs the Java no-argument constructor on the object allocated above, so it must
				// come after SetHandle.
				_members.InstanceMethods.FinishCreateInstance ("()V", this, null);
			} finally {
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.galvorio.hms.support.api.entity.location.binder']/class[@name='InnerBinder']/method[@name='getInnerBinder' and count(parameter)=0]"
		[Register ("getInnerBinder", "()Landroid/os/Bundle;", "")]
		public static unsafe global::Android.OS.Bundle? GetInnerBinder ()
		{
			const string __id = "getInnerBinder.()Landroid/os/Bundle;";
			try {
				// Static call with no arguments, found by name plus JNI signature in the _members
				// cache.
				var __rm = _members.StaticMethods.InvokeObjectMethod (__id, null);
				// Takes ownership of the returned local reference; a Java null comes back as null,
				// which the nullable return type allows.
				return global::Java.Lang.Object.GetObject<global::Android.OS.Bundle> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
			}
		}
	}
}

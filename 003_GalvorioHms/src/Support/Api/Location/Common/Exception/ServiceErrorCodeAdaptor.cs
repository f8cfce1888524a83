/*
 * Binds a Java class that is generic over TResult and exposes one overridable method taking a task
 * completion source, a response error code and a value. Java generics are erased, so TResult
 * appears here as Java.Lang.Object and in the JNI signature as java/lang/Object. Calls from C# go
 * out through SetTaskByServiceErrorCode; calls that start in Java reach a managed override through
 * the handler named in that method's Register attribute, which creates and caches a delegate to
 * the static n_ method, and that method rebuilds the arguments as managed peers before calling the
 * virtual method. Instance asks the Java static getInstance for an object on every read.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Galvorio.Hms.Support.Api.Location.Common.Exception
{
	// Metadata.xml XPath class reference: path="/api/package[@name='com.galvorio.hms.support.api.location.common.exception']/class[@name='ServiceErrorCodeAdaptor']"
	[global::Android.Runtime.Register ("com/galvorio/hms/support/api/location/common/exception/ServiceErrorCodeAdaptor", DoNotGenerateAcw=true)]
	[global::Java.Interop.JavaTypeParameters (new string[]{"TResult"})]
	public partial class ServiceErrorCodeAdaptor : global::Java.Lang.Object {
		internal static new IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle; 
			}
		}

		public static unsafe global::Galvorio.Hms.Support.Api.Location.Common.Exception.ServiceErrorCodeAdaptor Instance {
			[Register ("getInstance", "()Lcom/galvorio/hms/support/api/location/common/exception/ServiceErrorCodeAdaptor;", "")]
			get {
				const string __id = "getInstance.()Lcom/galvorio/hms/support/api/location/common/exception/ServiceErrorCodeAdaptor;";
				try {
					// Each read makes a new JNI call; no managed field keeps the result between
					// reads.
					var __rm = _members.StaticMethods.InvokeObjectMethod (__id, null);
					// Takes ownership of the returned local reference and wraps it in a managed
					// peer of this type.
					return global::Java.Lang.Object.GetObject<global::Galvorio.Hms.Support.Api.Location.Common.Exception.ServiceErrorCodeAdaptor> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
				}
			}
		}

		static readonly JniPeerMembers _members = new XAPeerMembers ("com/galvorio/hms/support/api/location/common/exception/ServiceErrorCodeAdaptor", typeof (ServiceErrorCodeAdaptor));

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

		protected ServiceErrorCodeAdaptor (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		[global::Android.Runtime.Register (".ctor", "()V", "")]
		public unsafe ServiceErrorCodeAdaptor () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			if (Handle != IntPtr.Zero)
				return;

			try {
				SetHandle (
						_members.InstanceMethods.StartCreateInstance ("()V", GetType (), null).Handle,
						JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance ("()V", this, null);
			} finally {
			}
		}

		// Delegate for the native callback, created on first request and then reused; it is
		// static, so every instance shares it.
		static Delegate? cb_setTaskByServiceErrorCode_Lcom_galvorio_hmf_tasks_TaskCompletionSource_Lcom_galvorio_hms_common_internal_ResponseErrorCode_Ljava_lang_Object_;
#pragma warning disable 0169
		static Delegate GetSetTaskByServiceErrorCode_Lcom_galvorio_hmf_tasks_TaskCompletionSource_Lcom_galvorio_hms_common_internal_ResponseErrorCode_Ljava_lang_Object_Handler ()
		{
			// The check takes no lock, so concurrent first calls may each create a delegate, and
			// the field keeps whichever is stored last.
			if (cb_setTaskByServiceErrorCode_Lcom_galvorio_hmf_tasks_TaskCompletionSource_Lcom_galvorio_hms_common_internal_ResponseErrorCode_Ljava_lang_Object_ == null)
				cb_setTaskByServiceErrorCode_Lcom_galvorio_hmf_tasks_TaskCompletionSource_Lcom_galvorio_hms_common_internal_ResponseErrorCode_Ljava_lang_Object_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLLL_V) n_SetTaskByServiceErrorCode_Lcom_galvorio_hmf_tasks_TaskCompletionSource_Lcom_galvorio_hms_common_internal_ResponseErrorCode_Ljava_lang_Object_);
			return cb_setTaskByServiceErrorCode_Lcom_galvorio_hmf_tasks_TaskCompletionSource_Lcom_galvorio_hms_common_internal_ResponseErrorCode_Ljava_lang_Object_;
		}

		// Called from Java with raw JNI handles: the environment, the instance and the three
		// arguments. It has to stay static and keep this parameter shape to match the marshal
		// delegate.
		static void n_SetTaskByServiceErrorCode_Lcom_galvorio_hmf_tasks_TaskCompletionSource_Lcom_galvorio_hms_common_internal_ResponseErrorCode_Ljava_lang_Object_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, IntPtr native_p1, IntPtr native_p2)
		{
			// DoNotTransfer because these references belong to the JNI call frame; the peer for
			// the instance is found or created and asserted non-null.
			global::Galvorio.Hms.Support.Api.Location.Common.Exception.ServiceErrorCodeAdaptor __this = global::Java.Lang.Object.GetObject<global::Galvorio.Hms.Support.Api.Location.Common.Exception.ServiceErrorCodeAdaptor> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			global::Galvorio.Hmf.Tasks.TaskCompletionSource? p0 = global::Java.Lang.Object.GetObject<global::Galvorio.Hmf.Tasks.TaskCompletionSource> (native_p0, JniHandleOwnership.DoNotTransfer);
			global::Galvorio.Hms.Common.Internal.IResponseErrorCode? p1 = global::Java.Lang.Object.GetObject<global::Galvorio.Hms.Common.Internal.IResponseErrorCode> (native_p1, JniHandleOwnership.DoNotTransfer);
			global::Java.Lang.Object p2 = global::Java.Lang.Object.GetObject<global::Java.Lang.Object> (native_p2, JniHandleOwnership.DoNotTransfer)!;
			// Virtual call, so a managed subclass's override runs; the null-forgiving operators
			// change nothing at runtime, so a Java null arrives as null.
			__this.SetTaskByServiceErrorCode (p0!, p1!, p2);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.galvorio.hms.support.api.location.common.exception']/class[@name='ServiceErrorCodeAdaptor']/method[@name='setTaskByServiceErrorCode' and count(parameter)=3 and parameter[1][@type='com.galvorio.hmf.tasks.TaskCompletionSource'] and parameter[2][@type='com.galvorio.hms.common.internal.ResponseErrorCode'] and parameter[3][@type='TResult']]"
		[Register ("setTaskByServiceErrorCode", "(Lcom/galvorio/hmf/tasks/TaskCompletionSource;Lcom/galvorio/hms/common/internal/ResponseErrorCode;Ljava/lang/Object;)V", "GetSetTaskByServiceErrorCode_Lcom_galvorio_hmf_tasks_TaskCompletionSource_Lcom_galvorio_hms_common_internal_ResponseErrorCode_Ljava_lang_Object_Handler")]
		public virtual unsafe void SetTaskByServiceErrorCode (global::Galvorio.Hmf.Tasks.TaskCompletionSource? p0, global::Galvorio.Hms.Common.Internal.IResponseErrorCode? p1, global::Java.Lang.Object? p2)
		{
			const string __id = "setTaskByServiceErrorCode.(Lcom/galvorio/hmf/tasks/TaskCompletionSource;Lcom/galvorio/hms/common/internal/ResponseErrorCode;Ljava/lang/Object;)V";
			// Only p2 needs a new local reference, being a plain object; p0 and p1 are peers whose
			// handles JniArgumentValue reads directly.
			IntPtr native_p2 = JNIEnv.ToLocalJniHandle (p2);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [3];
				__args [0] = new JniArgumentValue (p0);
				__args [1] = new JniArgumentValue (p1);
				__args [2] = new JniArgumentValue (native_p2);
				// Dispatches virtually for a managed subclass and non-virtually when this is
				// exactly this type, so an override that calls base reaches the Java code instead
				// of looping back into itself.
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
				// Frees the local reference from ToLocalJniHandle even when the Java call throws.
				JNIEnv.DeleteLocalRef (native_p2);
				// Keeps the managed peers reachable until the JNI call returns, because only their
				// raw handles were copied into the argument array.
				GC.KeepAlive (p0);
				GC.KeepAlive (p1);
				GC.KeepAlive (p2);
			}
		}
	}
}

/*
 * Wraps a Java settings client whose two operations return Java task objects, and adds async
 * methods that turn those tasks into .NET Tasks. A caller builds the client from an Activity or a
 * Context. CheckLocationSettingsAsync or SetLogConfigAsync then calls the matching virtual method,
 * which invokes Java through the shared peer-members table and wraps the returned task. The
 * extension methods then attach a completion listener and complete a TaskCompletionSource when
 * Java reports completion. The static n_ methods let Java reach overrides in managed subclasses
 * and hand the task back as a local reference.
 */
using Android.Runtime;
using Java.Interop;
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Threading.Tasks;

namespace Galvorio.Hms.Location
{
	[Register("com/galvorio/hms/location/SettingsClient", DoNotGenerateAcw = true)]
	public class SettingsClient : Java.Lang.Object
	{
		static readonly JniPeerMembers _members = new XAPeerMembers("com/galvorio/hms/location/SettingsClient", typeof(SettingsClient));

		/// <summary>
		/// Native-callable delegates, one per overridable method. Each is created on first use and
		/// kept in a static field so it stays alive.
		/// </summary>
		static Delegate cb_checkLocationSettings_Lcom_galvorio_hms_location_LocationSettingsRequest_;
		static Delegate cb_setLogConfig_Lcom_galvorio_hms_location_LogConfig_;

		public async Task<LocationSettingsResponse> CheckLocationSettingsAsync(LocationSettingsRequest locationSettingsRequest)
		{
			// Completes when the Java task does. A failure surfaces as the Java exception. On
			// success the Java result is cast to LocationSettingsResponse.
			return await CheckLocationSettings(locationSettingsRequest).CastTask<LocationSettingsResponse>();
		}

		public async Task SetLogConfigAsync(LogConfig logConfig)
		{
			// Completes with no value; the bool produced inside CastTask is not exposed.
			await SetLogConfig(logConfig).CastTask();
		}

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
		/// Wraps an existing Java client reference; used when Java hands a client object to managed
		/// code.
		/// </summary>
		protected SettingsClient(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
		{
		}

		[Register(".ctor", "(Landroid/app/Activity;)V", "")]
		public unsafe SettingsClient(Android.App.Activity p0) : base(IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			const string signature = "(Landroid/app/Activity;)V";

			// Skips creation when Java already built the object and is only asking for its managed
			// peer.
			if (Handle != IntPtr.Zero)
				return;

			try
			{
				JniArgumentValue* args = stackalloc JniArgumentValue[1];
				args[0] = new JniArgumentValue(p0 == null ? IntPtr.Zero : p0.Handle);
				// The Activity handle is passed to the Java constructor. GetType() lets a managed
				// subclass get a Java object of its own type.
				var created = _members.InstanceMethods.StartCreateInstance(signature, GetType(), args);
				SetHandle(created.Handle, JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance(signature, this, args);
			}
			finally
			{
				// Keeps the Activity wrapper reachable until the Java constructor has returned.
				GC.KeepAlive(p0);
			}
		}

		[Register(".ctor", "(Landroid/content/Context;)V", "")]
		public unsafe SettingsClient(Android.Content.Context p0) : base(IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			const string signature = "(Landroid/content/Context;)V";

			// Same guard as the Activity overload: no second Java object when a handle already
			// exists.
			if (Handle != IntPtr.Zero)
				return;

			try
			{
				JniArgumentValue* args = stackalloc JniArgumentValue[1];
				args[0] = new JniArgumentValue(p0 == null ? IntPtr.Zero : p0.Handle);
				var created = _members.InstanceMethods.StartCreateInstance(signature, GetType(), args);
				SetHandle(created.Handle, JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance(signature, this, args);
			}
			finally
			{
				GC.KeepAlive(p0);
			}
		}

		static Delegate GetCheckLocationSettings_Lcom_galvorio_hms_location_LocationSettingsRequest_Handler()
		{
			// Lazily creates the delegate Java uses to reach n_CheckLocationSettings when a
			// managed subclass overrides the method.
			if (cb_checkLocationSettings_Lcom_galvorio_hms_location_LocationSettingsRequest_ == null)
				cb_checkLocationSettings_Lcom_galvorio_hms_location_LocationSettingsRequest_ = JNINativeWrapper.CreateDelegate(new Func<IntPtr, IntPtr, IntPtr, IntPtr>(n_CheckLocationSettings_Lcom_galvorio_hms_location_LocationSettingsRequest_));
			return cb_checkLocationSettings_Lcom_galvorio_hms_location_LocationSettingsRequest_;
		}

		static IntPtr n_CheckLocationSettings_Lcom_galvorio_hms_location_LocationSettingsRequest_(IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			// Neither reference is owned here; they belong to the Java caller.
			var self = Java.Lang.Object.GetObject<SettingsClient>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			var request = Java.Lang.Object.GetObject<LocationSettingsRequest>(native_p0, JniHandleOwnership.DoNotTransfer);
			// The managed result is turned into a new local JNI reference, because Java receives
			// the task as the native method's return value.
			return JNIEnv.ToLocalJniHandle(self.CheckLocationSettings(request));
		}

		[Register("checkLocationSettings", "(Lcom/galvorio/hms/location/LocationSettingsRequest;)Lcom/galvorio/hmf/tasks/Task;", "GetCheckLocationSettings_Lcom_galvorio_hms_location_LocationSettingsRequest_Handler")]
		public virtual unsafe Hmf.Tasks.Task CheckLocationSettings(LocationSettingsRequest p0)
		{
			const string id = "checkLocationSettings.(Lcom/galvorio/hms/location/LocationSettingsRequest;)Lcom/galvorio/hmf/tasks/Task;";

			try
			{
				JniArgumentValue* args = stackalloc JniArgumentValue[1];
				args[0] = new JniArgumentValue(p0 == null ? IntPtr.Zero : p0.Handle);
				// Invokes the Java method on this instance; ownership of the returned task
				// reference moves to the wrapper.
				var result = _members.InstanceMethods.InvokeVirtualObjectMethod(id, this, args);
				return Java.Lang.Object.GetObject<Hmf.Tasks.Task>(result.Handle, JniHandleOwnership.TransferLocalRef);
			}
			finally
			{
				GC.KeepAlive(p0);
			}
		}

		static Delegate GetSetLogConfig_Lcom_galvorio_hms_location_LogConfig_Handler()
		{
			if (cb_setLogConfig_Lcom_galvorio_hms_location_LogConfig_ == null)
				cb_setLogConfig_Lcom_galvorio_hms_location_LogConfig_ = JNINativeWrapper.CreateDelegate(new Func<IntPtr, IntPtr, IntPtr, IntPtr>(n_SetLogConfig_Lcom_galvorio_hms_location_LogConfig_));
			return cb_setLogConfig_Lcom_galvorio_hms_location_LogConfig_;
		}

		static IntPtr n_SetLogConfig_Lcom_galvorio_hms_location_LogConfig_(IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			var self = Java.Lang.Object.GetObject<SettingsClient>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			var config = Java.Lang.Object.GetObject<LogConfig>(native_p0, JniHandleOwnership.DoNotTransfer);
			// Same pattern as the settings check: a virtual call, then a local reference for Java.
			return JNIEnv.ToLocalJniHandle(self.SetLogConfig(config));
		}

		[Register("setLogConfig", "(Lcom/galvorio/hms/location/LogConfig;)Lcom/galvorio/hmf/tasks/Task;", "GetSetLogConfig_Lcom_galvorio_hms_location_LogConfig_Handler")]
		public virtual unsafe Hmf.Tasks.Task SetLogConfig(LogConfig p0)
		{
			const string id = "setLogConfig.(Lcom/galvorio/hms/location/LogConfig;)Lcom/galvorio/hmf/tasks/Task;";

			try
			{
				JniArgumentValue* args = stackalloc JniArgumentValue[1];
				args[0] = new JniArgumentValue(p0 == null ? IntPtr.Zero : p0.Handle);
				// Calls Java with the config (null becomes a null reference) and wraps the
				// returned task.
				var result = _members.InstanceMethods.InvokeVirtualObjectMethod(id, this, args);
				return Java.Lang.Object.GetObject<Hmf.Tasks.Task>(result.Handle, JniHandleOwnership.TransferLocalRef);
			}
			finally
			{
				GC.KeepAlive(p0);
			}
		}
	}



	/// <summary>
	/// Adapters from the Java task type to System.Threading.Tasks. Each attaches one listener and
	/// returns a Task that stays pending until that listener fires.
	/// </summary>
	internal static class GalvorioTaskExtensions
	{
		public static Task CastTask(this Hmf.Tasks.Task GalvorioTask)
		{
			// Task<bool> is returned as a plain Task, so the stored value is not part of this
			// method's contract.
			var tcs = new TaskCompletionSource<bool>();

			GalvorioTask.AddOnCompleteListener(new MyCompleteListener(t =>
			{
				// A null Exception counts as success. Any non-null Exception faults the returned
				// Task with that Java exception.
				if (t.Exception == null)
				{
					// TrySet rather than Set, so a repeated completion callback is ignored instead
					// of throwing.
					tcs.TrySetResult(false);
				}
				else
				{
					tcs.TrySetException(t.Exception);
				}
			}));

			return tcs.Task;
		}

		public static Task<TResult> CastTask<TResult>(this Hmf.Tasks.Task GalvorioTask) where TResult : Java.Lang.Object
		{
			var tcs = new TaskCompletionSource<TResult>();

			GalvorioTask.AddOnCompleteListener(new MyCompleteListener(t =>
			{
				if (t.Exception == null)
				{
					// JavaCast converts the Java result to TResult. For CheckLocationSettingsAsync
					// this yields a LocationSettingsResponse.
					tcs.TrySetResult(t.Result.JavaCast<TResult>());
				}
				else
				{
					tcs.TrySetException(t.Exception);
				}
			}));

			return tcs.Task;
		}


		/// <summary>
		/// A Java-visible object implementing the completion interface, so Java can call back into
		/// the stored delegate.
		/// </summary>
		class MyCompleteListener : Java.Lang.Object, Hmf.Tasks.IOnCompleteListener
		{
			public MyCompleteListener(Action<Hmf.Tasks.Task> onComplete)
			{
				this.OnCompleteHandler = onComplete;
			}

			public Action<Hmf.Tasks.Task> OnCompleteHandler { get; }

			public void OnComplete(Hmf.Tasks.Task task)
			{
				// The null-conditional call makes a listener with a null action do nothing.
				// CastTask always supplies a lambda.
				OnCompleteHandler?.Invoke(task);
			}
		}
	}
}

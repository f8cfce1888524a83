/*
 * Lets .NET code build and read a Java log-configuration object through JNI. The public
 * constructor creates a new Java object and binds the wrapper to it. LogPath reads the path back
 * from Java as a .NET string. SetLogPath turns a .NET string into a Java string, passes it to
 * Java, and wraps the object Java returns, freeing the temporary Java string afterwards. Every
 * call is resolved by name through the peer members in _members.
 */
using Android.Runtime;
using Java.Interop;
using System;
using System.ComponentModel;
using System.Diagnostics;

namespace Galvorio.Hms.Location
{
	/// <summary>
	/// Where the location kit writes its log. SettingsClient.SetLogConfig hands it to the kit.
	/// </summary>
	[Register("com/galvorio/hms/location/LogConfig", DoNotGenerateAcw = true)]
	public class LogConfig : Java.Lang.Object
	{
		static readonly JniPeerMembers _members = new XAPeerMembers("com/galvorio/hms/location/LogConfig", typeof(LogConfig));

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

		protected LogConfig(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
		{
		}

		[Register(".ctor", "()V", "")]
		public unsafe LogConfig() : base(IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			const string signature = "()V";

			// If a handle is already set, the Java object exists, so no second one is created.
			if (Handle != IntPtr.Zero)
				return;

			// The order is create the Java instance, take over its local reference, then finish
			// construction. The wrapper has no handle until SetHandle has run.
			var created = _members.InstanceMethods.StartCreateInstance(signature, GetType(), null);
			SetHandle(created.Handle, JniHandleOwnership.TransferLocalRef);
			_members.InstanceMethods.FinishCreateInstance(signature, this, null);
		}

		public unsafe string LogPath
		{
			[Register("getLogPath", "()Ljava/lang/String;", "")]
			get
			{
				const string id = "getLogPath.()Ljava/lang/String;";
				var result = _members.InstanceMethods.InvokeNonvirtualObjectMethod(id, this, null);
				// GetString copies the Java string into a .NET string and, with TransferLocalRef,
				// frees the local reference. If Java returns null, the path is null.
				return JNIEnv.GetString(result.Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		[Register("setLogPath", "(Ljava/lang/String;)Lcom/galvorio/hms/location/LogConfig;", "")]
		public unsafe LogConfig SetLogPath(string p0)
		{
			const string id = "setLogPath.(Ljava/lang/String;)Lcom/galvorio/hms/location/LogConfig;";

			// The Java string is a local reference of this call, deleted once Java has returned.
			IntPtr native_p0 = JNIEnv.NewString(p0);
			// JNIEnv.NewString gives a zero handle for a null path, so Java receives null rather
			// than an empty string.
			try
			{
				JniArgumentValue* args = stackalloc JniArgumentValue[1];
				args[0] = new JniArgumentValue(native_p0);
				var result = _members.InstanceMethods.InvokeNonvirtualObjectMethod(id, this, args);
				// When Java returns this same configuration object, GetObject reuses the existing
				// wrapper, so chained setters act on one configuration.
				return Java.Lang.Object.GetObject<LogConfig>(result.Handle, JniHandleOwnership.TransferLocalRef);
			}
			finally
			{
				JNIEnv.DeleteLocalRef(native_p0);
			}
		}
	}
}

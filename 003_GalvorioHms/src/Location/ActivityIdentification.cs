/*
 * Exposes a Java class to managed code through JNI. A shared peer-members table resolves the Java
 * class and caches method lookups. The default constructor creates a Java instance and attaches it
 * to the wrapper. Two static GetService overloads pass an Activity or a Context handle to the Java
 * static method and wrap the returned reference as an ActivityIdentificationService. Every call
 * goes through _members, so each method here relies on that static field having been initialised.
 */
using Android.Runtime;
using Galvorio.Hms.Common.Api;
using Java.Interop;
using System;
using System.ComponentModel;
using System.Diagnostics;

namespace Galvorio.Hms.Location
{
	[Register("com/galvorio/hms/location/ActivityIdentification", DoNotGenerateAcw = true)]
	public class ActivityIdentification : Java.Lang.Object
	{
		/// <summary>
		/// Holds the Java class reference and caches method IDs keyed by the name-plus-signature
		/// strings used below. Because it is static and readonly, every instance and every static
		/// call share it.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers("com/galvorio/hms/location/ActivityIdentification", typeof(ActivityIdentification));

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
		/// Used when a Java object already exists and only a managed wrapper is needed; transfer
		/// says whether this wrapper takes ownership of that reference.
		/// </summary>
		protected ActivityIdentification(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
		{
		}

		[Register(".ctor", "()V", "")]
		public unsafe ActivityIdentification() : base(IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			const string signature = "()V";

			// A handle is already set when Java constructed the object first and then asked for
			// its managed peer, so a second Java instance must not be created.
			if (Handle != IntPtr.Zero)
				return;

			// Passing GetType() lets a managed subclass get a Java object of its own type. The
			// handle is attached before FinishCreateInstance runs the Java constructor.
			var created = _members.InstanceMethods.StartCreateInstance(signature, GetType(), null);
			SetHandle(created.Handle, JniHandleOwnership.TransferLocalRef);
			_members.InstanceMethods.FinishCreateInstance(signature, this, null);
		}

		[Register("getService", "(Landroid/app/Activity;)Lcom/galvorio/hms/location/ActivityIdentificationService;", "")]
		public static unsafe ActivityIdentificationService GetService(Android.App.Activity p0)
		{
			const string id = "getService.(Landroid/app/Activity;)Lcom/galvorio/hms/location/ActivityIdentificationService;";

			try
			{
				JniArgumentValue* args = stackalloc JniArgumentValue[1];
				// A null argument is sent as a null Java reference instead of throwing here.
				args[0] = new JniArgumentValue(p0 == null ? IntPtr.Zero : p0.Handle);
				var result = _members.StaticMethods.InvokeObjectMethod(id, args);
				// TransferLocalRef hands the local reference returned by the call over to the
				// wrapper, which then releases it.
				return Java.Lang.Object.GetObject<ActivityIdentificationService>(result.Handle, JniHandleOwnership.TransferLocalRef);
			}
			finally
			{
				// Keeps the managed argument reachable until the Java call has returned, so its
				// handle cannot be released mid-call.
				GC.KeepAlive(p0);
			}
		}

		[Register("getService", "(Landroid/content/Context;)Lcom/galvorio/hms/location/ActivityIdentificationService;", "")]
		public static unsafe ActivityIdentificationService GetService(Android.Content.Context p0)
		{
			const string id = "getService.(Landroid/content/Context;)Lcom/galvorio/hms/location/ActivityIdentificationService;";

			try
			{
				JniArgumentValue* args = stackalloc JniArgumentValue[1];
				args[0] = new JniArgumentValue(p0 == null ? IntPtr.Zero : p0.Handle);
				var result = _members.StaticMethods.InvokeObjectMethod(id, args);
				return Java.Lang.Object.GetObject<ActivityIdentificationService>(result.Handle, JniHandleOwnership.TransferLocalRef);
			}
			finally
			{
				GC.KeepAlive(p0);
			}
		}
	}
}

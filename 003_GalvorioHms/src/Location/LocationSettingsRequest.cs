/*
 * Wraps a Java settings-request class and its nested Java builder class. A caller makes a Builder,
 * adds location requests with AddLocationRequest, and calls Build to get the request. The outer
 * class has no public constructor here, so Build, or the runtime wrapping a Java object, is how a
 * LocationSettingsRequest is obtained. Each Builder call goes through JNI to the Java method in
 * its Register attribute and wraps the returned object. Because of this, calls can be chained, as
 * the example program does. The outer class and the Builder each keep their own _members for their
 * own Java class.
 */
using Android.Runtime;
using Java.Interop;
using System;
using System.ComponentModel;
using System.Diagnostics;

namespace Galvorio.Hms.Location
{
	/// <summary>
	/// The settings a check asks for: those the added location requests need. Its Builder makes it.
	/// </summary>
	[Register("com/galvorio/hms/location/LocationSettingsRequest", DoNotGenerateAcw = true)]
	public class LocationSettingsRequest : Java.Lang.Object
	{
		static readonly JniPeerMembers _members = new XAPeerMembers("com/galvorio/hms/location/LocationSettingsRequest", typeof(LocationSettingsRequest));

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
		/// Wraps an existing Java settings request, such as the one Build returns. The transfer
		/// value tells whether the wrapper takes over the reference.
		/// </summary>
		protected LocationSettingsRequest(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
		{
		}

		/// <summary>
		/// Collects the location requests whose settings are to be checked.
		/// </summary>
		[Register("com/galvorio/hms/location/LocationSettingsRequest$Builder", DoNotGenerateAcw = true)]
		public sealed class Builder : Java.Lang.Object
		{
			/// <summary>
			/// Separate peer members for the nested Java class, which is looked up under its
			/// $Builder name. It does not share the outer class's cache.
			/// </summary>
			static readonly JniPeerMembers _members = new XAPeerMembers("com/galvorio/hms/location/LocationSettingsRequest$Builder", typeof(Builder));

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
			/// Wraps an existing Java builder, such as the one each AddLocationRequest returns. It
			/// is internal, so code outside this assembly starts with the public constructor.
			/// </summary>
			internal Builder(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
			{
			}

			[Register(".ctor", "()V", "")]
			public unsafe Builder() : base(IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
			{
				const string signature = "()V";

				// If a handle is already set, a Java builder exists, and making another would
				// leave this wrapper bound to the wrong object.
				if (Handle != IntPtr.Zero)
					return;

				// The order is create, take over the reference, then finish construction. Until
				// SetHandle runs, this wrapper has no Java object.
				var created = _members.InstanceMethods.StartCreateInstance(signature, GetType(), null);
				SetHandle(created.Handle, JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance(signature, this, null);
			}

			[Register("addLocationRequest", "(Lcom/galvorio/hms/location/LocationRequest;)Lcom/galvorio/hms/location/LocationSettingsRequest$Builder;", "")]
			public unsafe Builder AddLocationRequest(LocationRequest p0)
			{
				const string id = "addLocationRequest.(Lcom/galvorio/hms/location/LocationRequest;)Lcom/galvorio/hms/location/LocationSettingsRequest$Builder;";

				try
				{
					JniArgumentValue* args = stackalloc JniArgumentValue[1];
					// A null request is not rejected here; Java receives a null reference and
					// decides what happens.
					args[0] = new JniArgumentValue(p0 == null ? IntPtr.Zero : p0.Handle);
					var result = _members.InstanceMethods.InvokeNonvirtualObjectMethod(id, this, args);
					// When Java returns this same builder, GetObject hands back the existing
					// wrapper, so chaining keeps adding to one builder rather than to copies.
					return Java.Lang.Object.GetObject<Builder>(result.Handle, JniHandleOwnership.TransferLocalRef);
				}
				finally
				{
					// Keeps the request wrapper alive until Java has read its handle.
					GC.KeepAlive(p0);
				}
			}

			[Register("build", "()Lcom/galvorio/hms/location/LocationSettingsRequest;", "")]
			public unsafe LocationSettingsRequest Build()
			{
				const string id = "build.()Lcom/galvorio/hms/location/LocationSettingsRequest;";

				// Build takes no arguments. The request it returns reflects only the location
				// requests added to this builder before the call.
				var result = _members.InstanceMethods.InvokeNonvirtualObjectMethod(id, this, null);
				return Java.Lang.Object.GetObject<LocationSettingsRequest>(result.Handle, JniHandleOwnership.TransferLocalRef);
			}
		}
	}
}

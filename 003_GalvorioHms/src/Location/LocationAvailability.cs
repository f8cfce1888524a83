/*
 * Managed peer of the Java LocationAvailability class, whose only call is the isLocationAvailable
 * getter, reached through JNI. _members binds the Java class name to this type, and the peer
 * property overrides hand that binding to Java.Lang.Object. The protected constructor wraps Java
 * instances handed over by the runtime.
 */
using Android.Runtime;
using Java.Interop;
using System;
using System.ComponentModel;
using System.Diagnostics;

namespace Galvorio.Hms.Location
{
	/// <summary>
	/// Whether a location fix can be had now. Java hands it to the task of getLocationAvailability and to
	/// LocationCallback.OnLocationAvailability.
	/// </summary>
	[Register("com/galvorio/hms/location/LocationAvailability", DoNotGenerateAcw = true)]
	public class LocationAvailability : Java.Lang.Object
	{
		/// <summary>
		/// Must name the Java class exactly, since JNI lookups start from it.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers("com/galvorio/hms/location/LocationAvailability", typeof(LocationAvailability));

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
		/// transfer states whether this wrapper takes over the JNI reference.
		/// </summary>
		protected LocationAvailability(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
		{
		}

		public unsafe bool IsLocationAvailable
		{
			[Register("isLocationAvailable", "()Z", "")]
			get
			{
				// The key is name.signature; "()Z" means no arguments and a Java boolean result,
				// returned as a bool.
				const string id = "isLocationAvailable.()Z";
				// Each read calls Java again; the value is not cached here.
				return _members.InstanceMethods.InvokeNonvirtualBooleanMethod(id, this, null);
			}
		}
	}
}

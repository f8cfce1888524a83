/*
 * Managed peer of the Java HWLocation class; each property calls the matching Java getter through
 * JNI. Calls go through _members, keyed by the method name plus its JNI signature. They are
 * nonvirtual, so the Java class's own getter runs. Numbers come back directly as doubles, while
 * strings come back as local references converted to .NET strings.
 */
using Android.Runtime;
using Java.Interop;
using System;
using System.ComponentModel;
using System.Diagnostics;

namespace Galvorio.Hms.Location
{
	/// <summary>
	/// A location with the address of the place. The address fields are null when no address is known there.
	/// </summary>
	[Register("com/galvorio/hms/location/HWLocation", DoNotGenerateAcw = true)]
	public class HWLocation : Java.Lang.Object
	{
		static readonly JniPeerMembers _members = new XAPeerMembers("com/galvorio/hms/location/HWLocation", typeof(HWLocation));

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
		/// Used by the runtime to wrap an existing Java location; transfer states who owns the
		/// reference.
		/// </summary>
		protected HWLocation(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
		{
		}

		public unsafe double Latitude
		{
			[Register("getLatitude", "()D", "")]
			get
			{
				// The lookup key is name.signature; "()D" means no arguments and a double result.
				const string id = "getLatitude.()D";
				// Nonvirtual invocation calls HWLocation's own getLatitude, passing no arguments.
				return _members.InstanceMethods.InvokeNonvirtualDoubleMethod(id, this, null);
			}
		}

		public unsafe double Longitude
		{
			[Register("getLongitude", "()D", "")]
			get
			{
				const string id = "getLongitude.()D";
				return _members.InstanceMethods.InvokeNonvirtualDoubleMethod(id, this, null);
			}
		}

		public unsafe string City
		{
			[Register("getCity", "()Ljava/lang/String;", "")]
			get
			{
				// The signature ()Ljava/lang/String; means no arguments and a java.lang.String
				// result.
				const string id = "getCity.()Ljava/lang/String;";
				var result = _members.InstanceMethods.InvokeNonvirtualObjectMethod(id, this, null);
				// TransferLocalRef releases the local reference once it is copied into a .NET
				// string; a Java null gives a null string.
				return JNIEnv.GetString(result.Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		public unsafe string CountryName
		{
			[Register("getCountryName", "()Ljava/lang/String;", "")]
			get
			{
				const string id = "getCountryName.()Ljava/lang/String;";
				var result = _members.InstanceMethods.InvokeNonvirtualObjectMethod(id, this, null);
				// Same conversion and reference release as City.
				return JNIEnv.GetString(result.Handle, JniHandleOwnership.TransferLocalRef);
			}
		}
	}
}

/*
 * Managed peer of the Java ActivityIdentificationService class, with no methods of its own. The
 * static _members ties the JNI class name to this type, and the overridden peer properties hand
 * that binding to Java.Lang.Object so it can resolve the class. Instances are made by the runtime
 * from existing Java references through the protected constructor. DoNotGenerateAcw means no Java
 * wrapper is generated, since the Java class already exists.
 */
using Android.Runtime;
using Java.Interop;
using System;
using System.ComponentModel;
using System.Diagnostics;

namespace Galvorio.Hms.Location
{
	/// <summary>
	/// The activity identification service of a context. ActivityIdentification.GetService hands it out.
	/// </summary>
	[Register("com/galvorio/hms/location/ActivityIdentificationService", DoNotGenerateAcw = true)]
	public class ActivityIdentificationService : Java.Lang.Object
	{
		/// <summary>
		/// The string must match the Java class name exactly, since the JNI class lookup uses it.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers("com/galvorio/hms/location/ActivityIdentificationService", typeof(ActivityIdentificationService));

		/// <summary>
		/// The JNI handle of the Java class, shared by every instance.
		/// </summary>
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
		/// Wraps a Java object that already exists; transfer states whether this wrapper takes over
		/// the JNI reference.
		/// </summary>
		protected ActivityIdentificationService(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
		{
		}
	}
}

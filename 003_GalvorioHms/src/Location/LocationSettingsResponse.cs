/*
 * Wraps the Java settings-response class so that such an object returned from Java can be held in
 * .NET. It has no public constructor and no members beyond the JNI plumbing. Instances therefore
 * come only from the runtime wrapping an object that Java returns.
 */
using Android.Runtime;
using Java.Interop;
using System;
using System.ComponentModel;
using System.Diagnostics;

namespace Galvorio.Hms.Location
{
	/// <summary>
	/// The answer of a successful settings check. A failed check fails the task instead.
	/// </summary>
	[Register("com/galvorio/hms/location/LocationSettingsResponse", DoNotGenerateAcw = true)]
	public class LocationSettingsResponse : Java.Lang.Object
	{
		static readonly JniPeerMembers _members = new XAPeerMembers("com/galvorio/hms/location/LocationSettingsResponse", typeof(LocationSettingsResponse));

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
		/// The runtime calls this when Java returns a response. The transfer value tells whether
		/// this wrapper takes over the given reference.
		/// </summary>
		protected LocationSettingsResponse(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
		{
		}
	}
}

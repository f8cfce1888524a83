// Stand-in for Mono.Android's JNI runtime (no Android here): Java.Lang.Object and Exception, Android.Runtime's JNI
// helpers and Java.Interop's peer members, as bindings call them; the phone's Java side (Phone.Jvm) answers them.
using System;
using System.Runtime.InteropServices;
using Android.Runtime;
using Java.Interop;
using Phone;

namespace Java.Lang
{
    /// <summary>
    /// Base of every Java-side object. A binding wraps a handle of the Java side (its (IntPtr, JniHandleOwnership)
    /// constructor); any other instance (a framework stand-in, a listener) is implemented here and gets its handle the
    /// first time it crosses to Java.
    /// </summary>
    [Register("java/lang/Object", DoNotGenerateAcw = true)]
    public class Object : IJavaObject, IJavaPeerable
    {
        static readonly JniPeerMembers _members = new XAPeerMembers("java/lang/Object", typeof(Object));
        readonly bool managed;
        IntPtr handle;

        public Object() { managed = true; }

        public Object(IntPtr handle, JniHandleOwnership transfer)
        {
            if (handle != IntPtr.Zero)
                SetHandle(handle, transfer);
        }

        public IntPtr Handle => managed ? Jvm.Attach(ref handle, this) : handle;
        public JniObjectReference PeerReference => new JniObjectReference(Handle);
        public virtual JniPeerMembers JniPeerMembers => _members;
        protected virtual IntPtr ThresholdClass => _members.JniPeerType.PeerReference.Handle;
        protected virtual Type ThresholdType => _members.ManagedPeerType;

        /// <summary>Makes this the peer of the Java object; handles here are stable, so no reference is released.</summary>
        protected void SetHandle(IntPtr value, JniHandleOwnership transfer)
        {
            handle = value;
            Jvm.SetPeer(value, this);
        }

        public static T GetObject<T>(IntPtr handle, JniHandleOwnership transfer) where T : class, IJavaObject => Jvm.GetObject<T>(handle);
        public static T GetObject<T>(IntPtr jnienv, IntPtr handle, JniHandleOwnership transfer) where T : class, IJavaObject => Jvm.GetObject<T>(handle);

        public virtual void Dispose() { }
    }

    /// <summary>A Java exception: thrown by the Java side or carried by a failed task, caught as a .NET exception.</summary>
    public class Exception : System.Exception, IJavaObject
    {
        IntPtr handle;

        public Exception(string message) : base(message) { }

        public IntPtr Handle => Jvm.Attach(ref handle, this);
        public void Dispose() { }
    }
}

namespace Android.Runtime
{
    public enum JniHandleOwnership
    {
        DoNotTransfer = 0,
        TransferLocalRef = 1
    }

    public interface IJavaObject : IDisposable
    {
        IntPtr Handle { get; }
    }

    /// <summary>Ties a managed type or member to its Java name; a connector names the method that gives the n_ delegate.</summary>
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Interface | AttributeTargets.Method | AttributeTargets.Constructor
        | AttributeTargets.Property | AttributeTargets.Field, AllowMultiple = false, Inherited = false)]
    public sealed class RegisterAttribute : Attribute
    {
        public RegisterAttribute(string name) { Name = name; }
        public RegisterAttribute(string name, string signature, string connector) : this(name) { Signature = signature; Connector = connector; }

        public string Name { get; }
        public string Signature { get; }
        public string Connector { get; }
        public bool DoNotGenerateAcw { get; set; }
    }

    public class XAPeerMembers : JniPeerMembers
    {
        public XAPeerMembers(string jniPeerTypeName, Type managedPeerType) : base(jniPeerTypeName, managedPeerType) { }
    }

    public static class JNIEnv
    {
        public static IntPtr NewString(string text) => text == null ? IntPtr.Zero : Jvm.HandleOf(text);
        public static void DeleteLocalRef(IntPtr handle) => Jvm.Delete(handle);
        public static IntPtr ToLocalJniHandle(IJavaObject value) => value == null ? IntPtr.Zero : value.Handle;

        public static string GetString(IntPtr handle, JniHandleOwnership transfer)
        {
            var text = (string)Jvm.Resolve(handle);
            if (transfer != JniHandleOwnership.DoNotTransfer)
                Jvm.Delete(handle);
            return text;
        }
    }

    public static class JNINativeWrapper
    {
        /// <summary>Java's calls reach the delegate directly; its exceptions go back to the Java caller.</summary>
        public static Delegate CreateDelegate(Delegate dlg) => dlg;
    }

    public static class Extensions
    {
        /// <summary>The instance as TResult: itself if it is one, else a new wrapper of its Java object (checked by class).</summary>
        public static TResult JavaCast<TResult>(this IJavaObject instance) where TResult : class, IJavaObject =>
            instance == null ? null : instance as TResult ?? Jvm.GetObject<TResult>(instance.Handle);
    }
}

namespace Java.Interop
{
    public interface IJavaPeerable
    {
        JniObjectReference PeerReference { get; }
    }

    public readonly struct JniObjectReference
    {
        public JniObjectReference(IntPtr handle) { Handle = handle; }
        public IntPtr Handle { get; }
    }

    /// <summary>One JNI argument: a primitive by value, an object by its handle (0 for null).</summary>
    [StructLayout(LayoutKind.Explicit)]
    public struct JniArgumentValue
    {
        [FieldOffset(0)] readonly IntPtr l;
        [FieldOffset(0)] readonly int i;
        [FieldOffset(0)] readonly bool z;

        public JniArgumentValue(IntPtr value) : this() { l = value; }
        public JniArgumentValue(int value) : this() { i = value; }
        public JniArgumentValue(bool value) : this() { z = value; }
        public JniArgumentValue(IJavaPeerable value) : this() { l = value == null ? IntPtr.Zero : value.PeerReference.Handle; }

        /// <summary>The value as the Java side receives it, by its JNI type letter.</summary>
        internal object Read(char type) => type switch { 'Z' => z, 'I' => i, _ => Jvm.Resolve(l) };
    }

    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Interface | AttributeTargets.Method)]
    public sealed class JavaTypeParametersAttribute : Attribute
    {
        public JavaTypeParametersAttribute(string[] typeParameters) { }
    }

    public sealed class JniType
    {
        internal JniType(string name) { PeerReference = new JniObjectReference(Jvm.FindClass(name)); }
        public JniObjectReference PeerReference { get; }
    }

    /// <summary>The Java members of one bound class, called by their "name.(signature)" id.</summary>
    public class JniPeerMembers
    {
        JniType type;

        public JniPeerMembers(string jniPeerTypeName, Type managedPeerType)
        {
            JniPeerTypeName = jniPeerTypeName;
            ManagedPeerType = managedPeerType;
            InstanceMethods = new JniInstanceMethods(this);
            StaticMethods = new JniStaticMethods(this);
            Jvm.Bind(jniPeerTypeName, managedPeerType);
        }

        public string JniPeerTypeName { get; }
        public Type ManagedPeerType { get; }
        public JniType JniPeerType => type ??= new JniType(JniPeerTypeName);
        public JniInstanceMethods InstanceMethods { get; }
        public JniStaticMethods StaticMethods { get; }
    }

    /// <summary>
    /// Instance calls. A virtual call on an instance of exactly the bound type is dispatched by the Java object (and so
    /// reaches a managed override); from a managed subclass (an override calling base) it goes to this class's Java method.
    /// </summary>
    public sealed unsafe class JniInstanceMethods
    {
        readonly JniPeerMembers members;
        internal JniInstanceMethods(JniPeerMembers members) { this.members = members; }

        /// <summary>Allocates the Java object for the type (a managed subclass: of its nearest Java class); FinishCreateInstance runs the constructor.</summary>
        public JniObjectReference StartCreateInstance(string constructorSignature, Type declaringType, JniArgumentValue* parameters) =>
            new JniObjectReference(Jvm.Allocate(declaringType, members.JniPeerTypeName));

        public void FinishCreateInstance(string constructorSignature, IJavaPeerable self, JniArgumentValue* parameters) =>
            Jvm.Invoke(members.JniPeerTypeName, "<init>." + constructorSignature, self, parameters, false);

        object Virtual(string id, IJavaPeerable self, JniArgumentValue* args) =>
            Jvm.Invoke(members.JniPeerTypeName, id, self, args, self.GetType() == members.ManagedPeerType);
        object Nonvirtual(string id, IJavaPeerable self, JniArgumentValue* args) => Jvm.Invoke(members.JniPeerTypeName, id, self, args, false);

        public JniObjectReference InvokeVirtualObjectMethod(string encodedMember, IJavaPeerable self, JniArgumentValue* parameters) =>
            new JniObjectReference(Jvm.HandleOf(Virtual(encodedMember, self, parameters)));
        public void InvokeVirtualVoidMethod(string encodedMember, IJavaPeerable self, JniArgumentValue* parameters) => Virtual(encodedMember, self, parameters);

        public JniObjectReference InvokeNonvirtualObjectMethod(string encodedMember, IJavaPeerable self, JniArgumentValue* parameters) =>
            new JniObjectReference(Jvm.HandleOf(Nonvirtual(encodedMember, self, parameters)));
        public bool InvokeNonvirtualBooleanMethod(string encodedMember, IJavaPeerable self, JniArgumentValue* parameters) => (bool)Nonvirtual(encodedMember, self, parameters);
        public int InvokeNonvirtualInt32Method(string encodedMember, IJavaPeerable self, JniArgumentValue* parameters) => (int)Nonvirtual(encodedMember, self, parameters);
        public double InvokeNonvirtualDoubleMethod(string encodedMember, IJavaPeerable self, JniArgumentValue* parameters) => (double)Nonvirtual(encodedMember, self, parameters);
    }

    public sealed unsafe class JniStaticMethods
    {
        readonly JniPeerMembers members;
        internal JniStaticMethods(JniPeerMembers members) { this.members = members; }

        public JniObjectReference InvokeObjectMethod(string encodedMember, JniArgumentValue* parameters) =>
            new JniObjectReference(Jvm.HandleOf(Jvm.Invoke(members.JniPeerTypeName, encodedMember, null, parameters, false)));
        public bool InvokeBooleanMethod(string encodedMember, JniArgumentValue* parameters) =>
            (bool)Jvm.Invoke(members.JniPeerTypeName, encodedMember, null, parameters, false);
    }
}

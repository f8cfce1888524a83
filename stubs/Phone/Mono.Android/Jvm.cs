// Stand-in for the phone's Java VM (no Android here; not part of Mono.Android's API): Java objects by handle with their
// managed peers, Java classes by JNI name (JavaObject subclasses marked [Jni]), calls by "name.(signature)" id, and
// calls back into managed overrides through their Register connectors. A library's Java side is found in the
// assemblies the app loads that reference Mono.Android, as its jar would ship with the app. Handles are stable (one
// per object, like global references): only a string's handle is ever released.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;
using Android.Runtime;
using Java.Interop;

namespace Phone
{
    /// <summary>Marks a Java class of the Java side (its JNI name) and its methods (their "name.(signature)" id, constructors "&lt;init&gt;.(...)V").</summary>
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Method, Inherited = false)]
    public sealed class JniAttribute : Attribute
    {
        public JniAttribute(string name) { Name = name; }
        public string Name { get; }
    }

    /// <summary>An object of the Java side; its managed peer is the wrapper made for it (the most derived one).</summary>
    [Jni("java/lang/Object")]
    public class JavaObject
    {
        internal IntPtr handle;
        internal IJavaObject peer;
    }

    public static unsafe class Jvm
    {
        static readonly object sync = new object();
        static readonly Dictionary<IntPtr, object> objects = new Dictionary<IntPtr, object>();
        static readonly Dictionary<string, Type> classes = new Dictionary<string, Type>();
        static readonly Dictionary<string, Type> bound = new Dictionary<string, Type>();
        static readonly Dictionary<Type, IntPtr> classHandles = new Dictionary<Type, IntPtr>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        static readonly Dictionary<(Type, string), Delegate> connectors = new Dictionary<(Type, string), Delegate>();
        static readonly HashSet<Assembly> scanned = new HashSet<Assembly>();
        static long last;

        static IntPtr Add(object value)
        {
            var handle = (IntPtr)(++last * 4);
            objects[handle] = value;
            return handle;
        }

        /// <summary>The handle of an object implemented on the managed side, given the first time it crosses to Java.</summary>
        public static IntPtr Attach(ref IntPtr handle, object value)
        {
            lock (sync)
                return handle != IntPtr.Zero ? handle : handle = Add(value);
        }

        /// <summary>The handle of a Java value (a Java object, a managed peer, a string: a new reference); 0 for null.</summary>
        public static IntPtr HandleOf(object value)
        {
            switch (value)
            {
                case null: return IntPtr.Zero;
                case JavaObject java: return Attach(ref java.handle, java);
                case IJavaObject peer: return peer.Handle;
                case string text: lock (sync) return Add(text);
                default: throw new ArgumentException("Not a Java value: " + value.GetType());
            }
        }

        public static object Resolve(IntPtr handle)
        {
            if (handle == IntPtr.Zero)
                return null;
            lock (sync)
                return objects.TryGetValue(handle, out var value) ? value : throw new Java.Lang.Exception("JNI ERROR: invalid handle 0x" + handle.ToString("x"));
        }

        internal static void Delete(IntPtr handle)
        {
            lock (sync)
                if (objects.TryGetValue(handle, out var value) && value is string)
                    objects.Remove(handle);
        }

        internal static void SetPeer(IntPtr handle, IJavaObject peer)
        {
            if (Resolve(handle) is JavaObject java)
                lock (sync)
                    if (java.peer == null || peer.GetType().IsSubclassOf(java.peer.GetType()))
                        java.peer = peer;
        }

        static IJavaObject PeerOf(object value) => value is JavaObject java ? java.peer : value as IJavaObject;

        /// <summary>The managed peer of a Java value: its own if it is a T, else a new wrapper of the most derived bound type of its class.</summary>
        public static T GetObject<T>(IntPtr handle) where T : class, IJavaObject
        {
            var value = Resolve(handle);
            if (value == null || PeerOf(value) is T peer)
                return (T)PeerOf(value);
            var type = value is JavaObject ? Bound(value.GetType(), typeof(T)) : null;
            if (type == null)
                throw new InvalidCastException($"The Java object {value.GetType()} is not a {typeof(T)}.");
            return (T)Activator.CreateInstance(type, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null,
                new object[] { handle, JniHandleOwnership.DoNotTransfer }, null);
        }

        internal static void Bind(string name, Type type)
        {
            lock (sync)
                bound.TryAdd(name, type);
        }

        static Type Bound(Type javaType, Type target)
        {
            for (var t = javaType; t != typeof(object); t = t.BaseType)
                if (t.GetCustomAttribute<JniAttribute>()?.Name is string name && Lookup(bound, name) is Type type && target.IsAssignableFrom(type))
                    return type;
            return null;
        }

        static Type Lookup(Dictionary<string, Type> map, string name)
        {
            lock (sync)
            {
                if (!map.TryGetValue(name, out var type))
                {
                    Scan();
                    map.TryGetValue(name, out type);
                }
                return type;
            }
        }

        /// <summary>Reads the Java classes and the bound types (Register with DoNotGenerateAcw) of the app's assemblies not read yet.</summary>
        static void Scan()
        {
            var queue = new Queue<Assembly>(AppDomain.CurrentDomain.GetAssemblies());
            while (queue.Count > 0)
            {
                var assembly = queue.Dequeue();
                if (assembly.IsDynamic || !scanned.Add(assembly))
                    continue;
                var references = assembly.GetReferencedAssemblies();
                if (assembly != typeof(Jvm).Assembly && references.All(r => r.Name != "Mono.Android"))
                    continue;
                foreach (var reference in references)
                    try { queue.Enqueue(Assembly.Load(reference)); } catch (Exception) { }
                Type[] types;
                try { types = assembly.GetTypes(); } catch (ReflectionTypeLoadException e) { types = e.Types.Where(t => t != null).ToArray(); }
                foreach (var type in types)
                    if (type.GetCustomAttribute<JniAttribute>() is JniAttribute java)
                        classes.TryAdd(java.Name, type);
                    else if (type.IsClass && type.GetCustomAttribute<RegisterAttribute>() is { DoNotGenerateAcw: true } register)
                        bound.TryAdd(register.Name, type);
            }
        }

        static Type JavaClass(string name) => Lookup(classes, name) ?? throw new Java.Lang.Exception("java.lang.NoClassDefFoundError: " + name);

        internal static IntPtr FindClass(string name)
        {
            var type = JavaClass(name);
            lock (sync)
                return classHandles.TryGetValue(type, out var handle) ? handle : classHandles[type] = Add(type);
        }

        /// <summary>A new Java object of the Java class of the type, or of its nearest base type that has one.</summary>
        internal static IntPtr Allocate(Type type, string boundClass)
        {
            var javaType = JavaClass(boundClass);
            for (var t = type; t != null; t = t.BaseType)
                if (t.GetCustomAttribute<RegisterAttribute>() is RegisterAttribute register && Lookup(classes, register.Name) is Type own)
                {
                    javaType = own;
                    break;
                }
            return HandleOf(Activator.CreateInstance(javaType, true));
        }

        /// <summary>A call from managed code: to the Java method of the class (static, constructor, nonvirtual) or, virtually, of the object.</summary>
        internal static object Invoke(string className, string id, IJavaPeerable self, JniArgumentValue* args, bool isVirtual)
        {
            var kinds = Parameters(id);
            var values = new object[kinds.Count];
            for (var k = 0; k < values.Length; k++)
                values[k] = args[k].Read(kinds[k]);
            var target = self == null ? null : Resolve(self.PeerReference.Handle);
            return isVirtual ? Call(target, id, values) : Java(JavaClass(className), target, id, values);
        }

        /// <summary>Calls a method of a Java object as Java does: the managed peer's override or interface implementation, else the Java class's method.</summary>
        public static object Call(object target, string id, params object[] args)
        {
            if (target == null)
                throw new Java.Lang.Exception("java.lang.NullPointerException: " + id + " on a null object");
            if (PeerOf(target) is IJavaObject peer && Connector(peer.GetType(), id) is Delegate callback)
                return Callback(callback, target, id, args);
            return Java(target.GetType(), target, id, args);
        }

        static object Java(Type javaType, object target, string id, object[] args)
        {
            MethodInfo method;
            lock (sync)
                if (!methods.TryGetValue((javaType, id), out method))
                {
                    for (var t = javaType; t != null && method == null; t = t.BaseType)
                        method = t.GetMethods(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic)
                            .FirstOrDefault(m => m.GetCustomAttribute<JniAttribute>()?.Name == id);
                    methods[(javaType, id)] = method;
                }
            if (method == null)
                return id == "<init>.()V" ? null : throw new Java.Lang.Exception($"java.lang.NoSuchMethodError: {id} in {javaType}");
            try
            {
                return method.Invoke(method.IsStatic ? null : target, args);
            }
            catch (TargetInvocationException e)
            {
                ExceptionDispatchInfo.Throw(e.InnerException);
                throw;
            }
        }

        /// <summary>The n_ delegate of a managed override (or interface implementation) of the Java method, from its Register connector.</summary>
        static Delegate Connector(Type type, string id)
        {
            lock (sync)
            {
                if (connectors.TryGetValue((type, id), out var known))
                    return known;
                (string Name, Type Owner) found = default;
                foreach (var m in type.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
                    if (found.Name == null && !IsBinding(m.DeclaringType) && m.GetBaseDefinition() is var b && b.DeclaringType != m.DeclaringType)
                        found = (Registered(b, id), b.DeclaringType);
                foreach (var i in type.GetInterfaces())
                {
                    var map = type.GetInterfaceMap(i);
                    for (var k = 0; k < map.InterfaceMethods.Length; k++)
                        if (found.Name == null && map.TargetMethods[k] is MethodInfo m && !IsBinding(m.DeclaringType))
                            found = (Registered(map.InterfaceMethods[k], id), i);
                }
                Delegate callback = null;
                if (found.Name != null)
                {
                    var parts = found.Name.Split(':', 2);
                    var holder = parts.Length > 1 ? Type.GetType(parts[1], true) : found.Owner;
                    callback = (Delegate)holder.GetMethod(parts[0], BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic).Invoke(null, null);
                }
                return connectors[(type, id)] = callback;
            }
        }

        static bool IsBinding(Type type) => type.GetCustomAttribute<RegisterAttribute>() is { DoNotGenerateAcw: true };

        static string Registered(MethodInfo method, string id) =>
            method.GetCustomAttribute<RegisterAttribute>() is RegisterAttribute r && !string.IsNullOrEmpty(r.Connector) && r.Name + "." + r.Signature == id ? r.Connector : null;

        static object Callback(Delegate callback, object target, string id, object[] args)
        {
            var kinds = Parameters(id);
            var values = new object[args.Length + 2];
            values[0] = IntPtr.Zero;
            values[1] = HandleOf(target);
            for (var k = 0; k < args.Length; k++)
                values[k + 2] = kinds[k] == 'L' ? HandleOf(args[k]) : args[k];
            object result;
            try
            {
                result = callback.DynamicInvoke(values);
            }
            catch (TargetInvocationException e)
            {
                ExceptionDispatchInfo.Throw(e.InnerException);
                throw;
            }
            if (!(result is IntPtr handle) || id[id.IndexOf(')') + 1] is not ('L' or '['))
                return result;
            var value = Resolve(handle);
            Delete(handle);
            return value;
        }

        /// <summary>The JNI type letters of the parameters of a "name.(signature)" id; objects and arrays are 'L'.</summary>
        static List<char> Parameters(string id)
        {
            var kinds = new List<char>();
            for (var i = id.IndexOf('(') + 1; id[i] != ')'; i++)
            {
                var kind = id[i];
                while (id[i] == '[')
                    i++;
                if (id[i] == 'L')
                    i = id.IndexOf(';', i);
                kinds.Add(kind == '[' ? 'L' : kind);
            }
            return kinds;
        }
    }
}

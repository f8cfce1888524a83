// Stand-in for the maker's task library (Galvorio.Hmf.Tasks), bound as a binding would be: Task, TaskCompletionSource
// and IOnCompleteListener over com/galvorio/hmf/tasks, whose Java side is HmsCore/Tasks.cs.
using System;
using Android.Runtime;
using Java.Interop;

namespace Galvorio.Hmf.Tasks
{
    /// <summary>The outcome of an asynchronous Java operation: a result or an exception, once complete.</summary>
    [Register("com/galvorio/hmf/tasks/Task", DoNotGenerateAcw = true)]
    public class Task : Java.Lang.Object
    {
        static readonly JniPeerMembers _members = new XAPeerMembers("com/galvorio/hmf/tasks/Task", typeof(Task));

        protected Task(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        public unsafe Java.Lang.Object Result =>
            GetObject<Java.Lang.Object>(_members.InstanceMethods.InvokeNonvirtualObjectMethod("getResult.()Ljava/lang/Object;", this, null).Handle, JniHandleOwnership.TransferLocalRef);

        public unsafe Java.Lang.Exception Exception =>
            GetObject<Java.Lang.Exception>(_members.InstanceMethods.InvokeNonvirtualObjectMethod("getException.()Ljava/lang/Exception;", this, null).Handle, JniHandleOwnership.TransferLocalRef);

        [Register("addOnCompleteListener", "(Lcom/galvorio/hmf/tasks/OnCompleteListener;)Lcom/galvorio/hmf/tasks/Task;", "")]
        public unsafe Task AddOnCompleteListener(IOnCompleteListener listener)
        {
            JniArgumentValue* args = stackalloc JniArgumentValue[1];
            args[0] = new JniArgumentValue(listener);
            var result = _members.InstanceMethods.InvokeNonvirtualObjectMethod("addOnCompleteListener.(Lcom/galvorio/hmf/tasks/OnCompleteListener;)Lcom/galvorio/hmf/tasks/Task;", this, args);
            GC.KeepAlive(listener);
            return GetObject<Task>(result.Handle, JniHandleOwnership.TransferLocalRef);
        }
    }

    [Register("com/galvorio/hmf/tasks/OnCompleteListener", DoNotGenerateAcw = true)]
    public interface IOnCompleteListener : IJavaObject, IJavaPeerable
    {
        [Register("onComplete", "(Lcom/galvorio/hmf/tasks/Task;)V", "GetOnComplete_Lcom_galvorio_hmf_tasks_Task_Handler")]
        void OnComplete(Task task);

        static Delegate GetOnComplete_Lcom_galvorio_hmf_tasks_Task_Handler() =>
            JNINativeWrapper.CreateDelegate(new Action<IntPtr, IntPtr, IntPtr>(n_OnComplete_Lcom_galvorio_hmf_tasks_Task_));

        static void n_OnComplete_Lcom_galvorio_hmf_tasks_Task_(IntPtr jnienv, IntPtr native__this, IntPtr native_task) =>
            Java.Lang.Object.GetObject<IOnCompleteListener>(jnienv, native__this, JniHandleOwnership.DoNotTransfer)
                .OnComplete(Java.Lang.Object.GetObject<Task>(native_task, JniHandleOwnership.DoNotTransfer));
    }

    /// <summary>The source of a task that the Java side completes: once, with a result or an exception.</summary>
    [Register("com/galvorio/hmf/tasks/TaskCompletionSource", DoNotGenerateAcw = true)]
    public class TaskCompletionSource : Java.Lang.Object
    {
        static readonly JniPeerMembers _members = new XAPeerMembers("com/galvorio/hmf/tasks/TaskCompletionSource", typeof(TaskCompletionSource));

        protected TaskCompletionSource(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        [Register(".ctor", "()V", "")]
        public unsafe TaskCompletionSource() : base(IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
        {
            if (Handle != IntPtr.Zero)
                return;
            SetHandle(_members.InstanceMethods.StartCreateInstance("()V", GetType(), null).Handle, JniHandleOwnership.TransferLocalRef);
            _members.InstanceMethods.FinishCreateInstance("()V", this, null);
        }

        public unsafe Task Task =>
            GetObject<Task>(_members.InstanceMethods.InvokeNonvirtualObjectMethod("getTask.()Lcom/galvorio/hmf/tasks/Task;", this, null).Handle, JniHandleOwnership.TransferLocalRef);
    }
}

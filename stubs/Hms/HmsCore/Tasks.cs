// Stand-in for HMS Core on the phone (no Android here): the Java side of com/galvorio/hmf/tasks, as Java classes of the
// phone's Java VM. A task completes once and then calls its listeners (managed ones through their connectors).
using System.Collections.Generic;
using Phone;

namespace HmsCore
{
    [Jni("com/galvorio/hmf/tasks/Task")]
    class Task : JavaObject
    {
        readonly List<object> listeners = new List<object>();
        bool complete;
        object result;
        Java.Lang.Exception exception;

        /// <summary>
        /// Makes a task that is already complete with the given result or exception; the public
        /// Task class of the library has no such factory.
        /// </summary>
        public static Task Done(object result, Java.Lang.Exception exception = null)
        {
            var task = new Task();
            task.Complete(result, exception);
            return task;
        }

        [Jni("getResult.()Ljava/lang/Object;")]
        object GetResult() { lock (listeners) return result; }

        [Jni("getException.()Ljava/lang/Exception;")]
        Java.Lang.Exception GetException() { lock (listeners) return exception; }

        [Jni("addOnCompleteListener.(Lcom/galvorio/hmf/tasks/OnCompleteListener;)Lcom/galvorio/hmf/tasks/Task;")]
        Task AddOnCompleteListener(object listener)
        {
            lock (listeners)
                if (!complete)
                {
                    listeners.Add(listener);
                    return this;
                }
            Jvm.Call(listener, "onComplete.(Lcom/galvorio/hmf/tasks/Task;)V", this);
            return this;
        }

        /// <summary>Completes the task and calls its listeners; false when it was complete already.</summary>
        public bool Complete(object result, Java.Lang.Exception exception)
        {
            object[] waiting;
            lock (listeners)
            {
                if (complete)
                    return false;
                (complete, this.result, this.exception) = (true, result, exception);
                waiting = listeners.ToArray();
                listeners.Clear();
            }
            foreach (var listener in waiting)
                Jvm.Call(listener, "onComplete.(Lcom/galvorio/hmf/tasks/Task;)V", this);
            return true;
        }
    }

    [Jni("com/galvorio/hmf/tasks/TaskCompletionSource")]
    class TaskCompletionSource : JavaObject
    {
        readonly Task task = new Task();

        [Jni("getTask.()Lcom/galvorio/hmf/tasks/Task;")]
        Task GetTask() => task;

        [Jni("setResult.(Ljava/lang/Object;)V")]
        public void SetResult(object result) => Complete(result, null);

        [Jni("setException.(Ljava/lang/Exception;)V")]
        public void SetException(Java.Lang.Exception exception) => Complete(null, exception ?? throw Kit.Null("exception"));

        void Complete(object result, Java.Lang.Exception exception)
        {
            if (!task.Complete(result, exception))
                throw new Java.Lang.Exception("java.lang.IllegalStateException: the task is already complete");
        }
    }
}

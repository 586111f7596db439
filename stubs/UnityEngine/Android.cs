// Stand-in for Unity's Android bridge (no device is rebuilt): objects keep the class name and the
// arguments they were made with, runOnUiThread runs its runnable on another thread and waits for
// it, and a toast's show and cancel are logged.
using System;
using System.Threading;

namespace UnityEngine
{
    public delegate void AndroidJavaRunnable();

    public class AndroidJavaObject : IDisposable
    {
        public readonly string className;
        public readonly object[] args;

        public AndroidJavaObject(string className, params object[] args)
        {
            this.className = className;
            this.args = args;
        }

        public void Call(string methodName, params object[] args)
        {
            if (methodName == "runOnUiThread" && args.Length > 0 && args[0] is AndroidJavaRunnable run) RunOnUiThread(run);
            else if (className == "android.widget.Toast" && methodName == "show") Debug.Log("[toast] " + this.args[1]);
            else if (className == "android.widget.Toast" && methodName == "cancel") Debug.Log("[toast] cancelled: " + this.args[1]);
        }

        public T Call<T>(string methodName, params object[] args) { return Make<T>(methodName, args); }
        public T CallStatic<T>(string methodName, params object[] args) { return Make<T>(methodName == "makeText" ? className : methodName, args); }
        public T GetStatic<T>(string fieldName) { return Make<T>(fieldName, new object[0]); }

        static T Make<T>(string name, object[] args)
        {
            return typeof(T) == typeof(AndroidJavaObject) ? (T)(object)new AndroidJavaObject(name, args) : default(T);
        }

        public void Dispose() { }

        // The runnable runs on a separate "android-ui" thread, which the caller waits for.
        static void RunOnUiThread(AndroidJavaRunnable run)
        {
            var thread = new Thread(() =>
            {
                try { run(); }
                catch (Exception e) { Debug.LogException(e); }
            }) { Name = UiThreadName };
            thread.Start();
            thread.Join();
        }

        internal const string UiThreadName = "android-ui";
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className) { }
    }
}

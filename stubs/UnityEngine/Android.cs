// Stand-in for Unity's Android bridge (no device is rebuilt): objects keep the class name and the
// arguments they were made with, runOnUiThread runs its runnable at once, and a toast's show and
// cancel are logged.
using System;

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
            if (methodName == "runOnUiThread" && args.Length > 0 && args[0] is AndroidJavaRunnable run) run();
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
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className) { }
    }
}

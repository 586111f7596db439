/*
 * Lazily creates one T through Activator the first time Instance is read, then returns that same
 * object.
 */
using System;

namespace garlavio
{
    public abstract class SimpleSingleton<T>
    {
        protected static T _instance;

        protected SimpleSingleton()
        {
        }

        public static T Instance
        {
            get
            {
                if (_instance == null)
                {
                    // T needs a public parameterless constructor, or CreateInstance throws.
                    _instance = (T)Activator.CreateInstance(typeof(T));
                }
                return _instance;
            }
        }
    }
}

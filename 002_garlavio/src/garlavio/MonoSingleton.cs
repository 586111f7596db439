/*
 * Gives each component type T one instance that survives scene loads. Instance finds an existing T
 * in the scene or creates a GameObject named after T. Awake keeps the first instance and destroys
 * any later duplicates.
 */
using UnityEngine;

namespace garlavio {
    public class MonoSingleton<T> : MonoBehaviour where T : Component
    {
        protected static T _instance;

        public static T Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = FindObjectOfType<T>();
                    if (_instance == null)
                    {
                        var obj = new GameObject(typeof(T).Name);
                        _instance = obj.AddComponent<T>();
                    }
                    DontDestroyOnLoad(_instance.gameObject);
                }
                return _instance;
            }
        }

        protected virtual void Awake()
        {
            // Awake can run in the editor outside play mode, where neither DontDestroyOnLoad nor
            // Destroy is called.
            if (!Application.isPlaying)
            {
                return;
            }

            if (_instance == null)
            {
                _instance = this as T;
                DontDestroyOnLoad(transform.gameObject);
            }
            else if (this != _instance)
            {
                Destroy(gameObject);
            }
        }
    }
}

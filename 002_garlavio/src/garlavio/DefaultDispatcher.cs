/*
 * Keeps one MessageDispatcher alive across scene loads and exposes it through Instance, which
 * stays null until the first one's Awake runs.
 */
using UnityEngine;

namespace garlavio
{
    public class DefaultDispatcher : MessageDispatcher {

        private static DefaultDispatcher instance = null;
        public static DefaultDispatcher Instance {
            get {
                return instance;
            }
        }
        
        void Awake()
        {
            if (instance == null)
            {
                instance = this;
                DontDestroyOnLoad(instance);
            } else if (instance != this)
            {
                // A later copy destroys its whole GameObject at once.
                DestroyImmediate(this.gameObject);
            }
            
        }
    }
}

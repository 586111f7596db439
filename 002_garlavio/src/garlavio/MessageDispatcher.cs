/*
 * Routes messages by their compile-time type T to the callbacks registered for that type.
 * Listeners with a priority of 0 or more go to a per-type list kept sorted highest first, and the
 * others go to a per-type list in insertion order. SendMessage calls the prioritized group and
 * then the rest, passing the message and an optional sender, and SendMessageDelay does the same
 * after a coroutine wait.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

namespace garlavio
{
    public abstract class MessageDispatcher : MonoBehaviour {

        /// <summary>
        /// Each value is a List&lt;SortableListener&lt;T&gt;&gt; for its key type T, which is why
        /// the casts below hold.
        /// </summary>
        readonly Dictionary<Type, object> priorityTypeListeners
        = new Dictionary<Type, object>();

        /// <summary>
        /// Each value is a List&lt;OnHandledMessage&lt;T&gt;&gt; for its key type T.
        /// </summary>
        readonly Dictionary<Type, object> typeListeners
          = new Dictionary<Type, object>();

        public void AddListener<T>(OnHandledMessage<T> callback, int priority = -1)
        {
            // Priority 0 counts as prioritized, and any negative value, including the default -1,
            // does not.
            if (priority < 0)
            {
                AddTypeListenerToDict<T>(callback);
            } else
            {
                AddTypeListenerToPriorityDict<T>(callback, priority);
            }
        }

        void AddTypeListenerToDict<T>(OnHandledMessage<T> callback)
        {
            List<OnHandledMessage<T>> list = null;
            object outVar = null;
            if (typeListeners.TryGetValue(typeof(T), out outVar))
            {
                list = (List<OnHandledMessage<T>>)outVar;
            }
            else
            {
                list = new List<OnHandledMessage<T>>();
                typeListeners.Add(typeof(T), list);
            }

            // Adding the same callback twice stores it twice, and it then runs twice per send.
            list.Add(callback);
        }

        void AddTypeListenerToPriorityDict<T>(OnHandledMessage<T> callback, int priority)
        {

            List<SortableListener<T>> list = null;
            object outVar = null;
            if (priorityTypeListeners.TryGetValue(typeof(T), out outVar))
            {
                list = (List<SortableListener<T>>)outVar;
            }
            else
            {
                list = new List<SortableListener<T>>();
                priorityTypeListeners.Add(typeof(T), list);
            }
            var listener = new SortableListener<T>();
            listener.callback = callback;
            listener.priority = priority;
            list.Add(listener);
            // The list is re-sorted on every add, so priority 1000 ends up before priority 5.
            // List.Sort does not keep the order of equal priorities.
            list.Sort();
        }

        public void RemoveListener<T>(OnHandledMessage<T> callBack)
        {
            // Searches the prioritized list first and the plain list only if nothing matched
            // there, removing at most one entry per call.
            if (!RemoveListenerFromPriority<T>(callBack))
            {
                RemoveListenerFromNonPriority<T>(callBack);
            }
        }

        bool RemoveListenerFromNonPriority<T>(OnHandledMessage<T> callBack)
        {
            object outVar = null;
            if (typeListeners.TryGetValue(typeof(T), out outVar))
            {
                var list = outVar as List<OnHandledMessage<T>>;
                // An unknown callback or type leaves the list unchanged and returns false.
                for (int i = list.Count - 1; i >= 0; i--)
                {
                    var  listener = list[i];
                    if (listener == callBack)
                    {
                        list.Remove(listener);
                        return true;
                    }
                }
            }
            return false;
        }

        bool RemoveListenerFromPriority<T>(OnHandledMessage<T> callBack)
        {
            object outVar = null;
            if (priorityTypeListeners.TryGetValue(typeof(T), out outVar))
            {
                var list = outVar as List<SortableListener<T>>;
                for (int i = list.Count - 1; i >= 0; i--)
                {
                    var listener = list[i];
                    if (listener.callback == callBack)
                    {
                        list.Remove(listener);
                        return true;
                    }
                }
            }
            return false;
        }

        public void SendMessage<T>(T msg, object sender = null)
        {
            object outVar = null;
            // The lookup uses typeof(T), so a listener for a base type does not receive a message
            // sent as a derived type.
            if (priorityTypeListeners.TryGetValue(typeof(T), out outVar))
            {
                // A copy, so a listener that removes itself during the send does not shift the
                // next one.
                var list = new List<SortableListener<T>>(outVar as List<SortableListener<T>>);
                for (int i = 0; i < list.Count; i++)
                {
                    var listener = list[i];
                    listener.callback(msg, sender);
                }
            }

            if (typeListeners.TryGetValue(typeof(T), out outVar))
            {
                // The plain listeners are copied the same way, and they all run after every
                // prioritized one.
                var list = new List<OnHandledMessage<T>>(outVar as List<OnHandledMessage<T>>);
                for (int i = 0; i < list.Count; i++)
                {
                    var listener = list[i];
                    listener(msg, sender);
                }
            }
        }

        public void SendMessageDelay<T>(T msg, float delaySeconds, object sender = null)
        {
            // The coroutine runs on this dispatcher's GameObject, so the delayed send happens only
            // while that object stays active.
            StartCoroutine(SendMessageWithDelay<T>(msg, delaySeconds, sender));
        }

        IEnumerator SendMessageWithDelay<T>(T msg, float delaySeconds, object sender = null)
        {
            // WaitForSeconds counts scaled game time, so Time.timeScale changes the real delay.
            yield return new WaitForSeconds(delaySeconds);
            SendMessage<T>(msg, sender);
        }
    }
}

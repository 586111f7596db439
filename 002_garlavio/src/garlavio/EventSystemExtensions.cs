/*
 * Extension methods let any MonoBehaviour or GameObject add, remove and send typed messages
 * through the one DefaultDispatcher.Instance, and each pair of overloads does the same thing for
 * the two receiver types. SortableListener pairs a callback with its priority so the dispatcher's
 * prioritized lists can be sorted.
 */
using System;
using UnityEngine;

namespace garlavio {
    public static class EventSystemExtensions
    {
        public static void AddListener<T>(this MonoBehaviour target,
                                          OnHandledMessage<T> listener,
                                          int priority = -1)
        {
            // Requires a DefaultDispatcher whose Awake has run, since Instance is null before
            // that. A priority below 0, the default, puts the listener in the unordered group.
            MessageDispatcher globalDispatcher = DefaultDispatcher.Instance;

            globalDispatcher.AddListener<T>(listener, priority);
        }

        public static void AddListener<T>(this GameObject target,
                                          OnHandledMessage<T> listener,
                                          int priority = -1)
        {
            MessageDispatcher globalDispatcher = DefaultDispatcher.Instance;

            globalDispatcher.AddListener<T>(listener, priority);
        }

        public static void RemoveListener<T>(this MonoBehaviour target,
                                             OnHandledMessage<T> listener)
        {
            DefaultDispatcher.Instance.RemoveListener<T>(listener);
        }

        public static void RemoveListener<T>(this GameObject target,
                                             OnHandledMessage<T> listener)
        {
            DefaultDispatcher.Instance.RemoveListener<T>(listener);
        }

        public static void SendMessage<T>(this MonoBehaviour target, T msg)
        {
            // The calling component is passed on as the message's sender.
            DefaultDispatcher.Instance.SendMessage<T>(msg, target);
        }

        public static void SendMessage<T>(this GameObject target, T msg)
        {
            DefaultDispatcher.Instance.SendMessage<T>(msg, target);
        }

        public static void SendMessageDelay<T>(this MonoBehaviour target,
                                               T msg,
                                               float delaySeconds)
        {
            DefaultDispatcher.Instance.SendMessageDelay<T>(msg, delaySeconds, target);
        }

        public static void SendMessageDelay<T>(this GameObject target,
                                               T msg,
                                               float delaySeconds)
        {
            DefaultDispatcher.Instance.SendMessageDelay<T>(msg, delaySeconds, target);
        }
    }

    class SortableListener<T> : IComparable<SortableListener<T>> {
        public int priority;
        public OnHandledMessage<T> callback;

        /// <summary>
        /// Sorts by descending priority: comparing priority 5 with priority 1000 gives 1000 - 5 =
        /// 995, so 5 goes after 1000. A null other entry counts as smaller.
        /// </summary>
        public int CompareTo(SortableListener<T> another)
        {
            if (another == null) return 1;

            return another.priority - priority;
        }
    }
}

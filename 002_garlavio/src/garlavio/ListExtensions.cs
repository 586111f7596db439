/*
 * Pop takes from the front of a list, so items come out in insertion order.
 */
using System.Collections.Generic;

namespace garlavio
{
    public static class ListExtensions
    {
        public static T Pop<T>(this List<T> list)
        {
            if (list.Count > 0)
            {
                var item = list[0];
                list.RemoveAt(0);
                return item;
            }
            // An empty list gives default(T), null for reference types.
            return default(T);
        }
    }
}

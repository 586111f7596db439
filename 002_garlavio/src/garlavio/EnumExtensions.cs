/*
 * Steps an enum value to the next one in Enum.GetValues order, wrapping from the last value back
 * to the first.
 */
using System;

namespace garlavio
{
    public static class EnumExtensions
    {
        public static T Next<T>(this T src) where T : struct
        {
            if (!typeof(T).IsEnum) throw new ArgumentException(String.Format("Argumnent {0} is not an Enum", typeof(T).FullName));

            T[] values = (T[])Enum.GetValues(src.GetType());
            // An undefined value makes IndexOf return -1, so the result is the first value.
            int nextIndex = Array.IndexOf<T>(values, src) + 1;
            return (values.Length == nextIndex) ? values[0] : values[nextIndex];
        }
    }
}

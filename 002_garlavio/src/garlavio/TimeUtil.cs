using System;
using UnityEngine;

namespace garlavio
{
    public class TimeUtil
    {
        /// <summary>
        /// Gets the now milliseconds.
        /// </summary>
        /// <value>The now milliseconds.</value>
        public static long NowMilliseconds
        {
            get
            {
                // Milliseconds of local wall-clock time; it jumps when the clock or time zone
                // changes, so it is not a steady timer.
                return DateTime.Now.Ticks / TimeSpan.TicksPerMillisecond;
            }
        }


        /// <summary>
        /// Nexts the now text with format hour:minute:second:milisecond.
        /// </summary>
        /// <value>The now text.</value>
        public static string NowText
        {
            get
            {
                // hh is the 12-hour clock with no AM/PM marker and FFF drops trailing zeros;
                // 15:07:09.500 prints as 03:07:09.5.
                return DateTime.Now.ToString("hh:mm:ss.FFF");
            }
        }

        /// <summary>
        /// Secondses from.
        /// </summary>
        /// <returns>The from.</returns>
        /// <param name="date">Date.</param>
        public static double SecondsFrom(DateTime date)
        {
            // Negative when date lies in the future; pass local times, since Now is local.
            return (DateTime.Now - date).TotalSeconds;
        }
    }
}

/*
 * Extension methods on MonoBehaviour and Transform that pass the calling object and the message
 * unchanged to CLog's Log, Err and Warn.
 */
using UnityEngine;

namespace garlavio
{
	// Class global routine to speed up the use of CLog
	public static class ExtensionCLog
	{
		public static void Log(this MonoBehaviour obj, string message)
		{ CLog.Log(obj, message); }
		public static void Err(this MonoBehaviour obj, string message)
		{ CLog.Err(obj, message); }
		public static void Warn(this MonoBehaviour obj, string message)
		{ CLog.Warn(obj, message); }

		public static void Log(this Transform obj, string message)
		{ CLog.Log(obj, message); }
		public static void Err(this Transform obj, string message)
		{ CLog.Err(obj, message); }
		public static void Warn(this Transform obj, string message)
		{ CLog.Warn(obj, message); }

	}
}

/*
 * Wraps Unity's Debug logging. Log and Warn print only after SetEnabledDeviceLogg(true), since the
 * flag starts false, while Err always prints. The overloads that take a context prefix the message
 * with that object's name in brackets.
 */
using UnityEngine;

public static class CLog
{
	private static bool enabledDeviceLogg = false;

	public static void SetEnabledDeviceLogg(bool enabled)
	{
		enabledDeviceLogg = enabled;
	}

	public static void Log(string msg)
	{
		if (enabledDeviceLogg)
		{
			Debug.Log(msg);
		}
	}

	public static void Log(Object context, string msg)
	{
		if (enabledDeviceLogg)
		{
			Debug.Log("[" + context.name + "] " + msg);
		}
	}

	public static void Warn(Object context, string msg)
	{
		if (enabledDeviceLogg)
		{
			Debug.LogWarning("[" + context.name + "] " + msg);
		}
	}

	public static void Err(string msg)
	{
		Debug.LogError(msg);
	}

	public static void Err(Object context, string msg)
	{
		Debug.LogError("[" + context.name + "] " + msg);
	}
}

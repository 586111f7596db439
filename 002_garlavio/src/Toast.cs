using System.Collections;
using UnityEngine;

/// <summary>
/// Android Toast Class
/// </summary>
public static class Toast
{
	private static AndroidJavaObject currentActivity; //Current Unity Activity
	private static string myString; //Current toast text
	/// <summary>
	/// Set only inside the UI-thread callback. Cancel called right after PrintToast may still see
	/// null or the previous toast.
	/// </summary>
	private static AndroidJavaObject CurrentToast; //Current toast instance

	/// <summary>
	/// Prints the toast.
	/// </summary>
	/// <param name="S">The string we want to show</param>
	public static void PrintToast(string S)
	{		
		showToast(S);
	} 

	private static AndroidJavaClass UnityPlayer;

	private static void showToast(string S)
	{
		UnityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		currentActivity = UnityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
		// An Android Toast has to be built and shown on the Android UI thread, so the work is
		// posted there. S is captured by the runnable.
		currentActivity.Call("runOnUiThread", new AndroidJavaRunnable(() =>
			{
				CurrentToast = new AndroidJavaClass("android.widget.Toast");
				CurrentToast = CurrentToast.CallStatic<AndroidJavaObject>("makeText",
					currentActivity.Call<AndroidJavaObject>("getApplicationContext"),
					S,
					CurrentToast.GetStatic<int>("LENGTH_SHORT"));
				CurrentToast.Call("show");
			}
		));
	}
	/// <summary>
	/// Cancels the current toast.
	/// </summary>
	public static void Cancel()
	{
		if (CurrentToast != null)
		{
			CurrentToast.Call("cancel");
		}
	}
	/// <summary>
	/// Call this only after a toast has been shown. Before that, all three fields are null.
	/// </summary>
	public static void Disposable()
	{
		currentActivity.Dispose();
		CurrentToast.Dispose();
		UnityPlayer.Dispose();
	}

	/// <summary>
	/// Print Toast. This take a string, time, and a monobehaviour to alert showing toast, and canceling it
	/// </summary>
	/// <param name="S">The string we want to show</param>
	/// <param name="time">How long will we show the toast</param>
	/// <param name="MonoBehaviour">Mono or other class is the one who doing the process, this time we use mono to start a coroutine</param>
	public static void PrintToast(string S, float time, MonoBehaviour MonoBehaviour)
	{
		UnityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		currentActivity = UnityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
		currentActivity.Call("runOnUiThread", new AndroidJavaRunnable(() =>
			{
				//Print new toast
				CurrentToast = new AndroidJavaClass("android.widget.Toast");
				CurrentToast = CurrentToast.CallStatic<AndroidJavaObject>("makeText",
					currentActivity.Call<AndroidJavaObject>("getApplicationContext"),
					S,
					CurrentToast.GetStatic<int>("LENGTH_SHORT"));
				CurrentToast.Call("show");
			}
		));
		// Coroutines start only on Unity's main thread, not in the UI-thread runnable.
		MonoBehaviour.StartCoroutine (WaitAndCancel(time));
	}
	/// <summary>
	/// Wait and cancel. This take a time, and after the time, it will automatically cancel the current toast
	/// </summary>
	/// <param name="time">How long will we show the toast</param>
	static IEnumerator WaitAndCancel(float time)
	{
		// Realtime wait, so the toast still closes while Time.timeScale is 0. It cancels whatever
		// toast is current at that moment, which may be a newer one.
		yield return new WaitForSecondsRealtime (time);
		Cancel ();
	}
}

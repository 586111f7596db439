/*
 * Keeps a set of player values in Unity PlayerPrefs, each exposed as a static property backed by a
 * private cache field, a loaded flag and a change event. The first read of a property fetches its
 * key from PlayerPrefs, giving 0, false or an empty string when the key is absent, and later reads
 * return only the cache. A write that differs from the current value updates the cache, writes the
 * key and then raises the matching event with the new value first and the old value second. An
 * equal write does nothing at all. All of this state is static, so every caller in the game shares
 * one copy.
 */
using System;
using UnityEngine;
using garlavio;

public class GamePlayerPref
{
	/// <summary>
	/// Cached copy of the stored score. It holds 0 until the first read, whatever the saved key
	/// contains, so code inside this class should go through the property rather than this field.
	/// </summary>
	private static int ScoreValue;
	/// <summary>
	/// Set on the first read and never cleared. After that the getter no longer consults
	/// PlayerPrefs, so a change made directly through PlayerPrefs under the same key is not seen
	/// here.
	/// </summary>
	private static bool ScoreIsLoaded;
	public static int Score
	{
		get
		{
			// Lazy load: PlayerPrefs is read at most once per run for this key, and a missing key
			// yields the default 0.
			if (!ScoreIsLoaded)
			{
				// Keys follow the pattern GamePlayerPref.<Property>. Renaming one here leaves the
				// value already saved under the old name unread.
				ScoreValue = PlayerPrefs.GetInt("GamePlayerPref.Score", 0);
				ScoreIsLoaded = true;
			}
			return ScoreValue;
		}
		set
		{
			// Comparing against the property rather than ScoreValue forces the lazy load first, so
			// oldValue below is the persisted value. Example: the key holds 5 and the first access
			// in a run is Score = 7. The getter loads 5, the values differ, and OnScoreChanged
			// receives (7, 5) rather than (7, 0). Assigning 0 when no key exists returns here, so
			// the key stays unwritten.
			if (value == Score)
			{
				return;
			}
			int oldValue = ScoreValue;
			// The cache is updated before the event fires, so handlers that read Score see the new
			// value.
			ScoreValue = value;
			PlayerPrefs.SetInt("GamePlayerPref.Score", value);
			// The event is raised only after the key has been written, and only when at least one
			// handler is attached.
			if (GamePlayerPref.OnScoreChanged != null)
			{
				GamePlayerPref.OnScoreChanged(value, oldValue);
			}
		}
	}
	/// <summary>
	/// Handlers receive (newValue, oldValue). The event is raised only on a real change made
	/// through the setter, never by the first load.
	/// </summary>
	public static event Action<int, int> OnScoreChanged;
	private static int HighScoreValue;
	private static bool HighScoreIsLoaded;
	/// <summary>
	/// No member of this class updates HighScore when Score changes. Its setter accepts any value,
	/// including one below the current high score.
	/// </summary>
	public static int HighScore
	{
		get
		{
			if (!HighScoreIsLoaded)
			{
				HighScoreValue = PlayerPrefs.GetInt("GamePlayerPref.HighScore", 0);
				HighScoreIsLoaded = true;
			}
			return HighScoreValue;
		}
		set
		{
			if (value == HighScore)
			{
				return;
			}
			int oldValue = HighScoreValue;
			HighScoreValue = value;
			PlayerPrefs.SetInt("GamePlayerPref.HighScore", value);
			if (GamePlayerPref.OnHighScoreChanged != null)
			{
				GamePlayerPref.OnHighScoreChanged(value, oldValue);
			}
		}
	}
	public static event Action<int, int> OnHighScoreChanged;
	private static int MagicValue;
	private static bool MagicIsLoaded;
	public static int Magic
	{
		get
		{
			if (!MagicIsLoaded)
			{
				MagicValue = PlayerPrefs.GetInt("GamePlayerPref.Magic", 0);
				MagicIsLoaded = true;
			}
			return MagicValue;
		}
		set
		{
			if (value == Magic)
			{
				return;
			}
			// As with Score, the equality check has already loaded the field, so oldValue reflects
			// the stored key even on the first access of the run.
			int oldValue = MagicValue;
			MagicValue = value;
			PlayerPrefs.SetInt("GamePlayerPref.Magic", value);
			if (GamePlayerPref.OnMagicChanged != null)
			{
				GamePlayerPref.OnMagicChanged(value, oldValue);
			}
		}
	}
	public static event Action<int, int> OnMagicChanged;
	private static int CleanValue;
	private static bool CleanIsLoaded;
	public static int Clean
	{
		get
		{
			if (!CleanIsLoaded)
			{
				CleanValue = PlayerPrefs.GetInt("GamePlayerPref.Clean", 0);
				CleanIsLoaded = true;
			}
			return CleanValue;
		}
		set
		{
			if (value == Clean)
			{
				return;
			}
			int oldValue = CleanValue;
			CleanValue = value;
			PlayerPrefs.SetInt("GamePlayerPref.Clean", value);
			if (GamePlayerPref.OnCleanChanged != null)
			{
				GamePlayerPref.OnCleanChanged(value, oldValue);
			}
		}
	}
	public static event Action<int, int> OnCleanChanged;
	private static int ReturnValue;
	private static bool ReturnIsLoaded;
	public static int Return
	{
		get
		{
			if (!ReturnIsLoaded)
			{
				ReturnValue = PlayerPrefs.GetInt("GamePlayerPref.Return", 0);
				ReturnIsLoaded = true;
			}
			return ReturnValue;
		}
		set
		{
			if (value == Return)
			{
				return;
			}
			int oldValue = ReturnValue;
			ReturnValue = value;
			PlayerPrefs.SetInt("GamePlayerPref.Return", value);
			if (GamePlayerPref.OnReturnChanged != null)
			{
				GamePlayerPref.OnReturnChanged(value, oldValue);
			}
		}
	}
	public static event Action<int, int> OnReturnChanged;
	private static int LaunchTimesValue;
	private static bool LaunchTimesIsLoaded;
	/// <summary>
	/// With LaunchTimes++, the getter loads the stored count and the setter writes it back, so the
	/// event receives (n + 1, n). In C#'s default unchecked context, int.MaxValue + 1 wraps to
	/// int.MinValue without any check here.
	/// </summary>
	public static int LaunchTimes
	{
		get
		{
			if (!LaunchTimesIsLoaded)
			{
				LaunchTimesValue = PlayerPrefs.GetInt("GamePlayerPref.LaunchTimes", 0);
				LaunchTimesIsLoaded = true;
			}
			return LaunchTimesValue;
		}
		set
		{
			if (value == LaunchTimes)
			{
				return;
			}
			int oldValue = LaunchTimesValue;
			LaunchTimesValue = value;
			PlayerPrefs.SetInt("GamePlayerPref.LaunchTimes", value);
			if (GamePlayerPref.OnLaunchTimesChanged != null)
			{
				GamePlayerPref.OnLaunchTimesChanged(value, oldValue);
			}
		}
	}
	public static event Action<int, int> OnLaunchTimesChanged;
	private static float TimePlayingValue;
	private static bool TimePlayingIsLoaded;
	public static float TimePlaying
	{
		get
		{
			if (!TimePlayingIsLoaded)
			{
				// The value is stored with GetFloat and SetFloat, so it keeps only single
				// precision.
				TimePlayingValue = PlayerPrefs.GetFloat("GamePlayerPref.TimePlaying", 0f);
				TimePlayingIsLoaded = true;
			}
			return TimePlayingValue;
		}
		set
		{
			// Exact float equality decides whether anything is written. Once the total reaches
			// 16777216, adding 1f yields the same float, the values compare equal, and nothing is
			// stored or raised. NaN never equals itself, so assigning NaN always writes the key
			// and raises the event.
			if (value == TimePlaying)
			{
				return;
			}
			float oldValue = TimePlayingValue;
			TimePlayingValue = value;
			PlayerPrefs.SetFloat("GamePlayerPref.TimePlaying", value);
			if (GamePlayerPref.OnTimePlayingChanged != null)
			{
				GamePlayerPref.OnTimePlayingChanged(value, oldValue);
			}
		}
	}
	/// <summary>
	/// Unlike the int properties, this event passes float values.
	/// </summary>
	public static event Action<float, float> OnTimePlayingChanged;
	private static int LevelValue;
	private static bool LevelIsLoaded;
	public static int Level
	{
		get
		{
			if (!LevelIsLoaded)
			{
				LevelValue = PlayerPrefs.GetInt("GamePlayerPref.Level", 0);
				LevelIsLoaded = true;
			}
			return LevelValue;
		}
		set
		{
			if (value == Level)
			{
				return;
			}
			int oldValue = LevelValue;
			LevelValue = value;
			PlayerPrefs.SetInt("GamePlayerPref.Level", value);
			if (GamePlayerPref.OnLevelChanged != null)
			{
				GamePlayerPref.OnLevelChanged(value, oldValue);
			}
		}
	}
	public static event Action<int, int> OnLevelChanged;
	private static int AgeValue;
	private static bool AgeIsLoaded;
	public static int Age
	{
		get
		{
			if (!AgeIsLoaded)
			{
				AgeValue = PlayerPrefs.GetInt("GamePlayerPref.Age", 0);
				AgeIsLoaded = true;
			}
			return AgeValue;
		}
		set
		{
			if (value == Age)
			{
				return;
			}
			int oldValue = AgeValue;
			AgeValue = value;
			PlayerPrefs.SetInt("GamePlayerPref.Age", value);
			if (GamePlayerPref.OnAgeChanged != null)
			{
				GamePlayerPref.OnAgeChanged(value, oldValue);
			}
		}
	}
	public static event Action<int, int> OnAgeChanged;
	private static int LoginTimesValue;
	private static bool LoginTimesIsLoaded;
	public static int LoginTimes
	{
		get
		{
			if (!LoginTimesIsLoaded)
			{
				LoginTimesValue = PlayerPrefs.GetInt("GamePlayerPref.LoginTimes", 0);
				LoginTimesIsLoaded = true;
			}
			return LoginTimesValue;
		}
		set
		{
			if (value == LoginTimes)
			{
				return;
			}
			int oldValue = LoginTimesValue;
			LoginTimesValue = value;
			PlayerPrefs.SetInt("GamePlayerPref.LoginTimes", value);
			if (GamePlayerPref.OnLoginTimesChanged != null)
			{
				GamePlayerPref.OnLoginTimesChanged(value, oldValue);
			}
		}
	}
	public static event Action<int, int> OnLoginTimesChanged;
	private static bool RatingValue;
	private static bool RatingIsLoaded;
	public static bool Rating
	{
		get
		{
			if (!RatingIsLoaded)
			{
				// Booleans are stored as ints, and only exactly 1 reads as true. Any other stored
				// integer, such as 2 or -1, reads as false.
				RatingValue = (PlayerPrefs.GetInt("GamePlayerPref.Rating", 0) == 1);
				RatingIsLoaded = true;
			}
			return RatingValue;
		}
		set
		{
			if (value == Rating)
			{
				return;
			}
			bool oldValue = RatingValue;
			RatingValue = value;
			// Written as 1 or 0 to match the == 1 test in the getter.
			PlayerPrefs.SetInt("GamePlayerPref.Rating", value ? 1 : 0);
			if (GamePlayerPref.OnRatingChanged != null)
			{
				GamePlayerPref.OnRatingChanged(value, oldValue);
			}
		}
	}
	public static event Action<bool, bool> OnRatingChanged;
	private static bool RemoveAdsValue;
	private static bool RemoveAdsIsLoaded;
	public static bool RemoveAds
	{
		get
		{
			if (!RemoveAdsIsLoaded)
			{
				RemoveAdsValue = (PlayerPrefs.GetInt("GamePlayerPref.RemoveAds", 0) == 1);
				RemoveAdsIsLoaded = true;
			}
			return RemoveAdsValue;
		}
		set
		{
			// Assigning true again while it is already true is a no-op, so the key is written and
			// OnRemoveAdsChanged is raised only on the transition.
			if (value == RemoveAds)
			{
				return;
			}
			bool oldValue = RemoveAdsValue;
			RemoveAdsValue = value;
			PlayerPrefs.SetInt("GamePlayerPref.RemoveAds", value ? 1 : 0);
			if (GamePlayerPref.OnRemoveAdsChanged != null)
			{
				GamePlayerPref.OnRemoveAdsChanged(value, oldValue);
			}
		}
	}
	public static event Action<bool, bool> OnRemoveAdsChanged;
	private static int CongratulationTimesValue;
	private static bool CongratulationTimesIsLoaded;
	public static int CongratulationTimes
	{
		get
		{
			if (!CongratulationTimesIsLoaded)
			{
				CongratulationTimesValue = PlayerPrefs.GetInt("GamePlayerPref.CongratulationTimes", 0);
				CongratulationTimesIsLoaded = true;
			}
			return CongratulationTimesValue;
		}
		set
		{
			if (value == CongratulationTimes)
			{
				return;
			}
			int oldValue = CongratulationTimesValue;
			CongratulationTimesValue = value;
			PlayerPrefs.SetInt("GamePlayerPref.CongratulationTimes", value);
			if (GamePlayerPref.OnCongratulationTimesChanged != null)
			{
				GamePlayerPref.OnCongratulationTimesChanged(value, oldValue);
			}
		}
	}
	public static event Action<int, int> OnCongratulationTimesChanged;
	private static bool GameOverValue;
	private static bool GameOverIsLoaded;
	public static bool GameOver
	{
		get
		{
			if (!GameOverIsLoaded)
			{
				// A flag persisted across runs: once true is written, the next run reads true
				// until the flag is set back to false.
				GameOverValue = (PlayerPrefs.GetInt("GamePlayerPref.GameOver", 0) == 1);
				GameOverIsLoaded = true;
			}
			return GameOverValue;
		}
		set
		{
			if (value == GameOver)
			{
				return;
			}
			bool oldValue = GameOverValue;
			GameOverValue = value;
			PlayerPrefs.SetInt("GamePlayerPref.GameOver", value ? 1 : 0);
			if (GamePlayerPref.OnGameOverChanged != null)
			{
				GamePlayerPref.OnGameOverChanged(value, oldValue);
			}
		}
	}
	public static event Action<bool, bool> OnGameOverChanged;
	private static int AgeBuyValue;
	private static bool AgeBuyIsLoaded;
	/// <summary>
	/// Stored separately from Age, and nothing in this class links the two values.
	/// </summary>
	public static int AgeBuy
	{
		get
		{
			if (!AgeBuyIsLoaded)
			{
				AgeBuyValue = PlayerPrefs.GetInt("GamePlayerPref.AgeBuy", 0);
				AgeBuyIsLoaded = true;
			}
			return AgeBuyValue;
		}
		set
		{
			if (value == AgeBuy)
			{
				return;
			}
			int oldValue = AgeBuyValue;
			AgeBuyValue = value;
			PlayerPrefs.SetInt("GamePlayerPref.AgeBuy", value);
			if (GamePlayerPref.OnAgeBuyChanged != null)
			{
				GamePlayerPref.OnAgeBuyChanged(value, oldValue);
			}
		}
	}
	public static event Action<int, int> OnAgeBuyChanged;
	private static string DateLastTimePlayValue;
	private static bool DateLastTimePlayIsLoaded;
	public static string DateLastTimePlay
	{
		get
		{
			if (!DateLastTimePlayIsLoaded)
			{
				// A missing key reads as string.Empty. The text is kept exactly as callers store
				// it, with no parsing or format check here.
				DateLastTimePlayValue = PlayerPrefs.GetString("GamePlayerPref.DateLastTimePlay", string.Empty);
				DateLastTimePlayIsLoaded = true;
			}
			return DateLastTimePlayValue;
		}
		set
		{
			// String == compares content ordinally, so assigning an equal string held in a
			// different instance is still a no-op.
			if (value == DateLastTimePlay)
			{
				return;
			}
			string oldValue = DateLastTimePlayValue;
			DateLastTimePlayValue = value;
			PlayerPrefs.SetString("GamePlayerPref.DateLastTimePlay", value);
			if (GamePlayerPref.OnDateLastTimePlayChanged != null)
			{
				GamePlayerPref.OnDateLastTimePlayChanged(value, oldValue);
			}
		}
	}
	/// <summary>
	/// On the first change after an unset key, the old value passed to handlers is string.Empty.
	/// </summary>
	public static event Action<string, string> OnDateLastTimePlayChanged;
	private static int HighestLevelThisAgeValue;
	private static bool HighestLevelThisAgeIsLoaded;
	/// <summary>
	/// Independent of Level and Age. Nothing here resets it when Age changes or raises it when
	/// Level increases.
	/// </summary>
	public static int HighestLevelThisAge
	{
		get
		{
			if (!HighestLevelThisAgeIsLoaded)
			{
				HighestLevelThisAgeValue = PlayerPrefs.GetInt("GamePlayerPref.HighestLevelThisAge", 0);
				HighestLevelThisAgeIsLoaded = true;
			}
			return HighestLevelThisAgeValue;
		}
		set
		{
			if (value == HighestLevelThisAge)
			{
				return;
			}
			int oldValue = HighestLevelThisAgeValue;
			HighestLevelThisAgeValue = value;
			PlayerPrefs.SetInt("GamePlayerPref.HighestLevelThisAge", value);
			if (GamePlayerPref.OnHighestLevelThisAgeChanged != null)
			{
				GamePlayerPref.OnHighestLevelThisAgeChanged(value, oldValue);
			}
		}
	}
	public static event Action<int, int> OnHighestLevelThisAgeChanged;
	private static bool AskRestartValue;
	private static bool AskRestartIsLoaded;
	public static bool AskRestart
	{
		get
		{
			if (!AskRestartIsLoaded)
			{
				// Same bool encoding as Rating, under its own key.
				AskRestartValue = (PlayerPrefs.GetInt("GamePlayerPref.AskRestart", 0) == 1);
				AskRestartIsLoaded = true;
			}
			return AskRestartValue;
		}
		set
		{
			if (value == AskRestart)
			{
				return;
			}
			bool oldValue = AskRestartValue;
			AskRestartValue = value;
			PlayerPrefs.SetInt("GamePlayerPref.AskRestart", value ? 1 : 0);
			if (GamePlayerPref.OnAskRestartChanged != null)
			{
				GamePlayerPref.OnAskRestartChanged(value, oldValue);
			}
		}
	}
	public static event Action<bool, bool> OnAskRestartChanged;
	private static bool NeedRestartOnStartValue;
	private static bool NeedRestartOnStartIsLoaded;
	public static bool NeedRestartOnStart
	{
		get
		{
			if (!NeedRestartOnStartIsLoaded)
			{
				// Persisted like GameOver, so a true written in one run is what the next run's
				// first read returns.
				NeedRestartOnStartValue = (PlayerPrefs.GetInt("GamePlayerPref.NeedRestartOnStart", 0) == 1);
				NeedRestartOnStartIsLoaded = true;
			}
			return NeedRestartOnStartValue;
		}
		set
		{
			if (value == NeedRestartOnStart)
			{
				return;
			}
			bool oldValue = NeedRestartOnStartValue;
			NeedRestartOnStartValue = value;
			PlayerPrefs.SetInt("GamePlayerPref.NeedRestartOnStart", value ? 1 : 0);
			if (GamePlayerPref.OnNeedRestartOnStartChanged != null)
			{
				GamePlayerPref.OnNeedRestartOnStartChanged(value, oldValue);
			}
		}
	}
	public static event Action<bool, bool> OnNeedRestartOnStartChanged;
	private static int Notify0Value;
	private static bool Notify0IsLoaded;
	/// <summary>
	/// Notify0 through Notify4 are five separate int keys with no shared array or index. Each has
	/// its own cache, loaded flag and event, so changing one never raises another's event.
	/// </summary>
	public static int Notify0
	{
		get
		{
			if (!Notify0IsLoaded)
			{
				Notify0Value = PlayerPrefs.GetInt("GamePlayerPref.Notify0", 0);
				Notify0IsLoaded = true;
			}
			return Notify0Value;
		}
		set
		{
			if (value == Notify0)
			{
				return;
			}
			int oldValue = Notify0Value;
			Notify0Value = value;
			PlayerPrefs.SetInt("GamePlayerPref.Notify0", value);
			if (GamePlayerPref.OnNotify0Changed != null)
			{
				GamePlayerPref.OnNotify0Changed(value, oldValue);
			}
		}
	}
	public static event Action<int, int> OnNotify0Changed;
	private static int Notify1Value;
	private static bool Notify1IsLoaded;
	public static int Notify1
	{
		get
		{
			if (!Notify1IsLoaded)
			{
				Notify1Value = PlayerPrefs.GetInt("GamePlayerPref.Notify1", 0);
				Notify1IsLoaded = true;
			}
			return Notify1Value;
		}
		set
		{
			if (value == Notify1)
			{
				return;
			}
			int oldValue = Notify1Value;
			Notify1Value = value;
			PlayerPrefs.SetInt("GamePlayerPref.Notify1", value);
			if (GamePlayerPref.OnNotify1Changed != null)
			{
				GamePlayerPref.OnNotify1Changed(value, oldValue);
			}
		}
	}
	public static event Action<int, int> OnNotify1Changed;
	private static int Notify2Value;
	private static bool Notify2IsLoaded;
	public static int Notify2
	{
		get
		{
			if (!Notify2IsLoaded)
			{
				Notify2Value = PlayerPrefs.GetInt("GamePlayerPref.Notify2", 0);
				Notify2IsLoaded = true;
			}
			return Notify2Value;
		}
		set
		{
			if (value == Notify2)
			{
				return;
			}
			int oldValue = Notify2Value;
			Notify2Value = value;
			PlayerPrefs.SetInt("GamePlayerPref.Notify2", value);
			if (GamePlayerPref.OnNotify2Changed != null)
			{
				GamePlayerPref.OnNotify2Changed(value, oldValue);
			}
		}
	}
	public static event Action<int, int> OnNotify2Changed;
	private static int Notify3Value;
	private static bool Notify3IsLoaded;
	public static int Notify3
	{
		get
		{
			if (!Notify3IsLoaded)
			{
				Notify3Value = PlayerPrefs.GetInt("GamePlayerPref.Notify3", 0);
				Notify3IsLoaded = true;
			}
			return Notify3Value;
		}
		set
		{
			if (value == Notify3)
			{
				return;
			}
			int oldValue = Notify3Value;
			Notify3Value = value;
			PlayerPrefs.SetInt("GamePlayerPref.Notify3", value);
			if (GamePlayerPref.OnNotify3Changed != null)
			{
				GamePlayerPref.OnNotify3Changed(value, oldValue);
			}
		}
	}
	public static event Action<int, int> OnNotify3Changed;
	private static int Notify4Value;
	private static bool Notify4IsLoaded;
	public static int Notify4
	{
		get
		{
			if (!Notify4IsLoaded)
			{
				Notify4Value = PlayerPrefs.GetInt("GamePlayerPref.Notify4", 0);
				Notify4IsLoaded = true;
			}
			return Notify4Value;
		}
		set
		{
			if (value == Notify4)
			{
				return;
			}
			int oldValue = Notify4Value;
			Notify4Value = value;
			PlayerPrefs.SetInt("GamePlayerPref.Notify4", value);
			if (GamePlayerPref.OnNotify4Changed != null)
			{
				GamePlayerPref.OnNotify4Changed(value, oldValue);
			}
		}
	}
	/// <summary>
	/// The last of the per-key events, with the same (newValue, oldValue) order as the rest.
	/// </summary>
	public static event Action<int, int> OnNotify4Changed;
}

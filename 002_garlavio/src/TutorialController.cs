using System;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Singleton that shows one localized hint at a time. The hint fades in, holds, fades out, then its
/// object is deactivated.
/// </summary>
public class TutorialController : MonoBehaviour {
	/// <summary>
	/// Singleton Instance
	/// </summary>
	private static TutorialController _instance;

	public static TutorialController Instance 
	{
		get 
		{
			return _instance;
		}
	}

	/// <summary>
	/// Use to get the text, this will be drop and drag in the editor to hold the game object
	/// </summary>
	public Text MyTutorialText;
	/// <summary>
	/// All the terms here, to sort to each of them specifically
	/// { 0, 1, 2, 3 } =  { Undo, Magic, Clear, Swipe }
	/// </summary>
	public List<string> Terms;
	/// <summary>
	/// Type of the last hint switched to while the text was visible. It is static, so it outlives
	/// this instance. -1 means none yet.
	/// </summary>
	static int lastShownType = -1;
	/// <summary>
	/// The time will take to stand still
	/// </summary>
	public float timeShowText = 3f;
	/// <summary>
	/// The time to fade
	/// </summary>
	public float timeFadeText = .3f;
	/// <summary>
	/// Setup for swipe time, and after (1st time after reinstall, or clear local data)
	/// </summary>
	public float TimeTutorial1stShow = 5f;

	private void Awake()
	{
		if(_instance == null)
		{
			_instance = this;
		}
		else{
			DestroyImmediate(this);
		}
	}
	public void OnEnable()
	{
		// This runs on every enable, so the swipe hint shows each time while Age is below 1.
		SetupSwipeTutorial ();
	}

	/// <summary>
	/// Setups the swipe tutorial.
	/// We can only play it once, when there is not records of the launch
	/// Check GamePlayerPref.cs - Age
	/// </summary>
	public void SetupSwipeTutorial()
	{
		if (GamePlayerPref.Age < 1)
		{
			_SwipeTutorial ();
		}
	}
	/// <summary>
	/// Shows the text, with the time and fade time is preset already
	/// </summary>
	/// <param name="TermsInLocalization">Terms in localization, calling from their name in the localization file</param>
	/// <param name="type">Type of each Term, turning in to int for better use in condition</param>
	public void ShowText(string TermsInLocalization,int type)
	{
		ShowText (TermsInLocalization, timeShowText, timeFadeText, type);
	}
	/// <summary>
	/// Shows the text.
	/// </summary>
	/// <param name="TermsInLocalization">Terms in localization, calling from their name in the localization file</param>
	/// <param name="time">The time will take to stand still</param>
	/// <param name="fade">Fade time</param>
	public void ShowText(string TermsInLocalization, float time, float fade, int type = 3)
	{
		// A new hint cancels any sequence still running, so only the latest hint finishes.
		StopAllCoroutines ();
		StartCoroutine (DoAnimatedStuff (time, fade, type, TermsInLocalization));
	}

	/// <summary>
	/// Calling Undo tutorial Text
	/// </summary>
	public void _UndoTutorial()
	{
		// Terms needs at least four entries, in the order listed above.
		ShowText (Terms [0], 0);
	}
	/// <summary>
	/// Calling Magic tutorial Text
	/// </summary>
	public void _MagicTutorial()
	{
		ShowText (Terms [1], 1);
	}
	/// <summary>
	/// Calling Clean tutorial Text
	/// </summary>
	public void _CleanTutorial()
	{
		ShowText (Terms [2], 2);
	}
	/// <summary>
	/// Calling Swipe tutorial Text
	/// </summary>
	public void _SwipeTutorial()
	{
		ShowText (Terms[3], TimeTutorial1stShow, timeFadeText, 3);
	}

	/// <summary>
	/// Do the stuff as we wanted
	/// Have the delay time before changing, if the game active. The text will be the last one we played because we
	/// dont have time to read it
	/// </summary>
	/// <returns>The animated stuff.</returns>
	/// <param name="time">The time will take to stand still</param>
	/// <param name="fade">Fade time</param>
	/// <param name="type">Type of each Term, turning in to int for better use in condition</param>
	/// <param name="term">Terms from localization, calling from their name in the localization file</param>
	IEnumerator DoAnimatedStuff(float time, float fade, int type, string term)
	{
		// If the text is visible and the type changed, the old hint fades out first. The same type
		// skips that and just restarts the hold. lastShownType is updated only in the visible
		// branch.
		if (MyTutorialText.gameObject.activeInHierarchy)
		{
			if (type != lastShownType) 
			{
				MyTutorialText.DOKill ();
				MyTutorialText.DOFade (0f, fade);
				lastShownType = type;
				yield return new WaitForSeconds (fade);
			}
		}
		else
		{
			MyTutorialText.gameObject.SetActive (true);
		}
		// The term is set only after the fade-out, so the visible text never switches mid-display.
		MyTutorialText.GetComponent<I2.Loc.Localize> ().SetTerm (term);
		MyTutorialText.DOFade (1f, fade);
		// The text stays up about fade + time + fade. Defaults give 0.3 + 3 + 0.3 = 3.6 s, and the
		// swipe hint gives 5.6 s.
		yield return new WaitForSeconds(time);
		MyTutorialText.DOFade (0f, fade);
		yield return new WaitForSeconds (fade);
		// Deactivating here sends the next call to the else branch, with no fade-out.
		MyTutorialText.gameObject.SetActive (false);
	}
}

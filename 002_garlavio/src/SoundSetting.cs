using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.Events;

/// <summary>
/// Two-state sound switch. The choice is kept in PlayerPrefs under SavingTextInPlayerPref: 1 means
/// on and any other value means off. A missing key reads as 1, so a fresh install starts with sound
/// on.
/// </summary>
public class SoundSetting : MonoBehaviour
{
	/// <summary>
	/// Visual element for the movement
	/// </summary>
	public GameObject AnimationGameObject;
	/// <summary>
	/// What text do you want to show when it active
	/// </summary>
	public GameObject SoundOff;
	/// <summary>
	/// The save text in player pref so the game can remember
	/// </summary>
	public string SavingTextInPlayerPref;
	/// <summary>
	/// The position when we moved
	/// </summary>
	public Vector3 DefaultOffPosition;
	/// <summary>
	/// The position where we still want to stay at normal position
	/// </summary>
	public Vector3 DefaultOnPosition;
	/// <summary>
	/// This is the first text we need to show on the screen
	/// </summary>
	public GameObject TextOn;
	/// <summary>
	/// This is the second text
	/// </summary>
	public GameObject TextOff;

	/// <summary>
	/// Unity events, Using for get the sound managers, and turn off or on
	/// Only need to Drag and Drop in the Inspector
	/// </summary>
	[SerializeField]
	public UnityEvent OnSoundOn;

	[SerializeField]
	public	UnityEvent OnSoundOff;

	/// <summary>
	/// The bool to turn the sound off or on
	/// true is sound on, false is sound off
	/// </summary>
	bool SoundOptions = true;

	/// <summary>
	/// Because there are 2 different text we need to change, so we set the delay changing for each of them
	/// </summary>
	public float TimeWaitChangeText = 0.5f;
	/// <summary>
	/// The animation time when we moved
	/// </summary>
	public float movementTime = .15f;

	void Start ()
	{
		// We check if the sound setting is saved or not, by the player pref
		if (PlayerPrefs.GetInt (SavingTextInPlayerPref, 1) != 1) 
		{
			// This runs only when the saved value is off. With sound on, OnSoundOn is never
			// invoked here, so listeners must already start with sound on.
			SoundOptions = false;
			// The handle is placed at once with no tween, so the screen opens already in the off
			// pose.
			AnimationGameObject.transform.localPosition = DefaultOffPosition;
			ChangeSoundImage ();
			OnSoundOff.Invoke ();
		}
	}
	/// <summary>
	/// Turns the sound on off.
	/// </summary>
	public void TurnSoundOnOff()
	{
		// if it is turn on, then turning off. If it is turning off, then turning on and change the values based on the conditions
		if (SoundOptions) 
		{
			SoundOptions = false;
			MoveLeft ();
			ChangeSoundImage ();
			OnSoundOff.Invoke ();
			// The value is saved on every toggle as 0 or 1, which matches the check in Start.
			PlayerPrefs.SetInt (SavingTextInPlayerPref, 0);
		} else 
		{
			SoundOptions = true;
			MoveRight ();
			ChangeSoundImage ();
			OnSoundOn.Invoke ();
			PlayerPrefs.SetInt (SavingTextInPlayerPref, 1);
		}
	}
	/// <summary>
	/// Moves to the right.
	/// </summary>
	void MoveRight ()
	{
		AnimationGameObject.transform.DOLocalMoveX (DefaultOnPosition.x, movementTime).SetEase (Ease.InOutQuad);
	}
	/// <summary>
	/// Moves to the left.
	/// </summary>
	void MoveLeft ()
	{
		AnimationGameObject.transform.DOLocalMoveX (DefaultOffPosition.x, movementTime).SetEase (Ease.InOutQuad);
	}
	/// <summary>
	/// Changes the sound image. 
	/// </summary>
	void ChangeSoundImage ()
	{
		// We started a "coroutines", so Unity can check and wait for how long before changing the text
		if (!SoundOptions) 
		{
			// The text swap waits TimeWaitChangeText (0.5 s by default) so it lands after the 0.15
			// s slide. Quick repeated toggles queue one coroutine each, all with the same delay,
			// so the last toggle is applied last.
			StartCoroutine (Callback(()=>
				{
					SoundOff.SetActive(true);
					TextOn.SetActive(false);
					TextOff.SetActive(true);
				}));
		}

		else 
		{
			StartCoroutine (Callback(()=>
				{
					SoundOff.SetActive(false);
					TextOn.SetActive(true);
					TextOff.SetActive(false);
				}));
		}
	}
	/// <summary>
	/// Callback to wait for a delay
	/// </summary>
	/// <returns>The callback.</returns>
	/// <param name="callback">Callback.</param>
	IEnumerator Callback(System.Action callback)
	{
		// WaitForSeconds runs on scaled time. With Time.timeScale at 0 the text never changes.
		yield return new WaitForSeconds (TimeWaitChangeText);
		callback ();
	}
}

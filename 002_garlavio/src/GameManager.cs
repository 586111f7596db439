/*
 * Scene controller that ties saved player values to the board. Start subscribes to change events,
 * counts launches, initialises the table and applies any pending age advance. OnDestroy removes
 * the same subscriptions. The public methods handle reset, next age, undo, clean and magic through
 * the skills and popup controllers. Each full reset runs in this order: reset the table, reset the
 * progress bar, play the fall animation, then hand out a starting block after a delay.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using garlavio;
using System.Collections.Generic;
using DG.Tweening;
using garlavio.ad;
using garlavio.ui;

public class GameManager : MonoBehaviour
{
	public Table table;
	/// <summary>
	/// The handler is kept in a field so that OnDestroy can unsubscribe the exact delegate instance
	/// that was added.
	/// </summary>
	static System.Action<int, int> levelChangedHandler;
	// Use this for initialization
	void Start ()
	{
		// Unlock progress moves only in the age the player bought up to and only past the best
		// level reached there; newValue - oldValue is the gain, e.g. 7 - 5 gives 2.
		GamePlayerPref.OnLevelChanged += levelChangedHandler = (newValue, oldValue) =>
		{
			if (GamePlayerPref.Age == GamePlayerPref.AgeBuy && GamePlayerPref.Level > GamePlayerPref.HighestLevelThisAge)
			{
				SliderBarProgress.Instance.ChangeNotifyUnlockHouse(newValue - oldValue);
				GamePlayerPref.HighestLevelThisAge = GamePlayerPref.Level;
			}
		};

		// These three handlers clamp the Magic, Clean and Return counters back to 0 whenever a
		// change leaves them negative.
		GamePlayerPref.OnMagicChanged += GamePlayerPref_OnMagicChanged;
		GamePlayerPref.OnCleanChanged += GamePlayerPref_OnCleanChanged;
		GamePlayerPref.OnReturnChanged += GamePlayerPref_OnReturnChanged;
		GamePlayerPref.LaunchTimes++;
		table.Init();
		// A pending restart advances the age, capped at 4, clears the best level for the new age,
		// resets the board and bar, and then clears the flag so it runs only once.
		if (GamePlayerPref.NeedRestartOnStart)
		{
			if (GamePlayerPref.Age < 4)
			{
				GamePlayerPref.Age++;
			}
			GamePlayerPref.HighestLevelThisAge = 0;
			table.ResetTable();
			SliderBarProgress.Instance._Reset();
			GamePlayerPref.NeedRestartOnStart = false;
		}
	}

	void OnDestroy ()
	{
		GamePlayerPref.OnLevelChanged -= levelChangedHandler;
		GamePlayerPref.OnMagicChanged -= GamePlayerPref_OnMagicChanged;
		GamePlayerPref.OnCleanChanged -= GamePlayerPref_OnCleanChanged;
		GamePlayerPref.OnReturnChanged -= GamePlayerPref_OnReturnChanged;
	}

	private void GamePlayerPref_OnReturnChanged(int newValue, int oldValue)
	{
		if (newValue < 0)
		{
			GamePlayerPref.Return = 0;
		}
	}

	private void GamePlayerPref_OnCleanChanged(int newValue, int oldValue)
	{
		if (newValue < 0)
		{
			GamePlayerPref.Clean = 0;
		}
	}

	private void GamePlayerPref_OnMagicChanged(int newValue, int oldValue)
	{
		if (newValue < 0)
		{
			GamePlayerPref.Magic = 0;
		}
	}

	public void Replay()
	{
		// Stops any pending waitthenGiveBlock, so a reset that is already running cannot hand out
		// an extra block.
		StopAllCoroutines();
		UIMaster.Instance.ShowPopup(SampleR.Popup.ConfirmPopup, new ConfirmPopupArg("Warning", "You are about to reset the Game.", "I know", "Nope",
				agree =>
		{
			if (agree)
			{
				// Without ads removed, an interstitial is shown first, and Restart runs in its
				// callback whatever the result is.
				if (!GamePlayerPref.RemoveAds)
				{
					AdsMaster.ShowInterstitial(result =>
					{
						Restart();
					}, null);
				}
				else
				{
					Restart();
				}
			}
		}));
	}
	/// <summary>
	/// Advances to the next age and reports it. Unlike Restart, it leaves Score as it is.
	/// </summary>
	public void Replay(bool now)
	{
		if (now)
		{
			if (GamePlayerPref.Age < 4)
			{
				GamePlayerPref.Age++;
			}
			MyGA.ReportStartAge(GamePlayerPref.Age);
			GamePlayerPref.HighestLevelThisAge = 0;
			table.ResetTable();
			SliderBarProgress.Instance._Reset();
			TableSequenceAnimation.Instance.FallSequenceAnim();
			StartCoroutine(waitthenGiveBlock());
		}
	}
	public void RestartWithoutAge()
	{
		table.ResetTable();
		GamePlayerPref.Score = 0;
		SliderBarProgress.Instance._Reset();
		TableSequenceAnimation.Instance.FallSequenceAnim();
		StartCoroutine(waitthenGiveBlock());
	}

	private void Restart()
	{
		GamePlayerPref.Score = 0;
		table.ResetTable();
		SliderBarProgress.Instance._Reset();
		TableSequenceAnimation.Instance.FallSequenceAnim();
		StartCoroutine(waitthenGiveBlock());
	}

	IEnumerator waitthenGiveBlock()
	{
		// Waits for the fall animation's length before giving the block, so it appears after the
		// board has settled.
		yield return new WaitForSeconds(TableSequenceAnimation.Instance.waitTime);
		RewardBlockOnstart.Instance.GiveBlock();
	}

	public void Undo()
	{
		// Undo needs more than one saved state entry; otherwise the shop opens instead.
		if (Table.stateTable.Count > 1)
		{
			SkillsController.Instance._UseReturn(() =>
			{
				table.ReturnState();
			});
			MyGA.ReportUsedUndo();
		}
		else
		{
			SkillsController.Instance._OpenShop();
		}
	}

	public void Clean()
	{
		if (table.CheckToClean())
		{
			// Ages 0 and 1 call DeleteBlock with 0 only; from age 2 on, 1 is removed as well.
			if (GamePlayerPref.Age < 2)
			{
				SkillsController.Instance._UseClean(() =>
				{
					table.DeleteBlock(0);
				});
			}
			else
			{
				SkillsController.Instance._UseClean(() =>
				{
					table.DeleteBlock(0);
					table.DeleteBlock(1);
				});
			}
			MyGA.ReportUsedClean();
		}
		else
		{
			SkillsController.Instance._OpenShop();
		}
	}

	public void Magic()
	{
		// Only shows the blocks that can be upgraded; the actual upgrade happens later in
		// Block.OnMouseDown.
		SkillsController.Instance._UseMagic(() =>
		{
			table.ShowLevelCanUpgrade();
		});
	}

	public void BackMagic()
	{
		table.HideLevelCanUpgrade();
	}
}

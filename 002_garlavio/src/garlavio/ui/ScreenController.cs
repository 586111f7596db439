/*
 * ScreenOptions carries one screen transition's layering, fade and duration, with defaults taken
 * from UIMaster's settings. ScreenController wraps one screen's content for UIMaster and forwards
 * start, stop, enable and disable to the content's UScreen. It also owns the list of popups
 * attached to that screen. On attach it reparents each popup into popupsContainer, and on detach
 * it returns it to UIMaster's PopupPool.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace garlavio.ui
{
	public struct ScreenOptions
	{
		public bool newScreenUpon;
		public bool screenFade;
		public float duration;

		private ScreenOptions(bool newScreenUpon, bool screenFade,float duration)
		{
			this.newScreenUpon = newScreenUpon;
			this.screenFade = screenFade;
			this.duration = duration;
		}

		/// <summary>
		/// Reads UIMaster.Instance, so it can only be built once UIMaster has run Awake.
		/// </summary>
		public static ScreenOptions Build()
		{
			return new ScreenOptions(
				UIMaster.Instance.defaultSetting.newScreenUpon,
				UIMaster.Instance.defaultSetting.screenFade,
				UIMaster.Instance.defaultSetting.transactionDuration);
		}

		public ScreenOptions SetUpon(bool upon)
		{
			newScreenUpon = upon;
			return this;
		}

		public ScreenOptions SetScreenFade(bool screenFade)
		{
			this.screenFade = screenFade;
			return this;
		}

		public ScreenOptions SetDuration(float duration)
		{
			this.duration = duration;
			return this;
		}
	}

	public class ScreenController : MonoBehaviour
	{
        [ReadOnly]
        public int Id;
        public Transform content;
		public Transform popupsContainer;
		public CanvasGroup canvasGroup;

		private UScreen uScreen;
		/// <summary>
		/// Popups currently attached to this screen, in attach order; entries removed from it are
		/// returned to the pool.
		/// </summary>
		private List<PopupController> popups = new List<PopupController>();

	    public bool Active
	    {
		    get
		    {
			    return gameObject.activeSelf;
		    }
	    }

	    public int PopupCount
	    {
		    get
		    {
			    return popups.Count;
		    }
	    }

	    private void Awake()
	    {
		    uScreen = content.gameObject.GetComponent<UScreen>();
		    if (uScreen)
		    {
			    // The UScreen receives the CanvasGroup on this controller's GameObject.
			    uScreen.canvasGroup = GetComponent<CanvasGroup>();
		    }
	    }

	    public void StartScreen(int lastScreenId, object arg, ScreenOptions options)
	    {
		    if (uScreen != null)
		    {
			    // options.duration reaches the UScreen as TransactionDuration.
			    uScreen.NotifyStartScreen(Id, arg, lastScreenId,options.duration);
		    }
	    }

	    public void StopScreen(int nextScreenId, ScreenOptions options)
	    {
		    if (uScreen != null)
		    {
			    uScreen.NotifyStopScreen(options.duration);
		    }

		    // Stopping a screen leaves it with no popups; each one is detached at once.
		    DetachAllPopupsImmediately();
	    }

	    public void DetachAllPopupsImmediately()
	    {
		    // Cancels pending timed detaches first; the loop then detaches those popups at once,
		    // walking backwards because each detach removes its entry from the list.
		    StopAllCoroutines();
            for (int i = popups.Count - 1; i >= 0; i--)
            {
	            PopupController popup = popups[i];
	            DetachPopup(popup, true);
            }
	    }

	    public void AttachPopup(PopupController popupController, PopupOptions options,object arg)
	    {
		    // A popup already on this screen is ignored, so it is not shown twice.
		    if (popups.Contains(popupController))
		    {
				return;
		    }

		    popups.Add(popupController);
		    popupController.transform.SetParent(popupsContainer);
		    popupController.gameObject.SetActive(true);

		    // Activation comes before NotifyShow, so the popup's UPopup gets its Id and runs
		    // OnShow while active.
		    popupController.NotifyShow(options, arg);

		    if (uScreen)
			    uScreen.OnAttachedPopup(popupController.uPopup);
	    }

	    public void DetachPopup(PopupController popupController, bool immediately)
	    {
		    // The popup is notified at once in both cases; only its removal is delayed.
		    popupController.NotifyDismiss(immediately);
		    if (immediately)
		    {
			    DoDetachPopup(popupController, immediately);
		    }
		    else
		    {
			    StartCoroutine(DoDetachPopupTimer(popupController, immediately));
		    }
	    }

	    private IEnumerator DoDetachPopupTimer(PopupController popup, bool immediately)
	    {
		    // Real-time wait, unaffected by Time.timeScale; a HelpPopup closed with its button
		    // waits 3 seconds.
		    yield return new WaitForSecondsRealtime(popup.Duration);
		    DoDetachPopup(popup, immediately);
	    }

	    private void DoDetachPopup(PopupController popupControlelr, bool immediately)
	    {
		    // Remove returns false if the popup already left, as when DismissPopup ran twice
		    // before the first timer ended; the later detach then does nothing.
		    if (!popups.Remove(popupControlelr))
		    {
				return;
		    }

		    popupControlelr.transform.SetParent(UIMaster.Instance.PopupPool);
		    popupControlelr.gameObject.SetActive(false);

		    if (uScreen)
			    uScreen.OnDetachedPopup(popupControlelr.uPopup,immediately);
	    }

	    public bool ContainPopup(PopupController popup)
	    {
            return popups.Contains(popup);
	    }

	    public void DisableScreen()
	    {
		    gameObject.SetActive(false);

            if (uScreen)
            {
	            uScreen.OnDisabledScreen();
            }
	    }

	    public void EnableScreen()
	    {
		    gameObject.SetActive(true);

		    if (uScreen)
		    {
			    uScreen.OnEnabledScreen();
		    }
	    }
	}
}

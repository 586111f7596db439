/*
 * Singleton that owns the UI's screens and popups and looks them up by Id. Awake maps both lists
 * by Id and starts the first screen. StartScreen then runs one transition coroutine at a time: it
 * stops the old screen, enables and starts the new one, fades or waits, and finally disables the
 * old one. Popups are shown on, and dismissed from, whichever screen is current, through its
 * ScreenController.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Serialization;
using DG.Tweening;
using System;

namespace garlavio.ui
{

	public class UIMaster : MonoBehaviour
	{
		private static UIMaster instance = null;

		public const string NOGO_UIMaster = "UI Master";
		public const string NOGO_PopupsPool = "Popups Pool";
		public const string NOGO_ScreenContainer = "Screen Container";
		public const string NOGO_Content = "Content";
		public const string NOGO_PopupsContainer = "Popups Container";

		public UIDefaultSetting defaultSetting;
		public Transform PopupPool;
		public Transform ScreenContainer;
        [FormerlySerializedAs("screens")]
        public List<ScreenController> screens = new List<ScreenController>();
        [FormerlySerializedAs("popups")]
        public List<PopupController> popups = new List<PopupController>();
        public int firstScreenIndex;

        /// <summary>
        /// Sorted by Id and filled once in OnInitialize, so screens or popups added to the lists
        /// later are not found.
        /// </summary>
        private SortedDictionary<int, ScreenController> screenDict = new SortedDictionary<int, ScreenController>();
        private SortedDictionary<int, PopupController> popupDict = new SortedDictionary<int, PopupController>();
        private ScreenController currentScreen;
		/// <summary>
		/// True for the whole transition coroutine; StartScreen by id ignores requests made while
		/// it is set.
		/// </summary>
		private bool isSwitchingScreen;

	    public static UIMaster Instance
	    {
		    get
		    {
			    return instance;
		    }
	    }

	    private void Awake()
	    {
		    // A second UIMaster destroys its own GameObject at once, before any of its screens are
		    // registered.
		    if (instance == null)
		    {
			    instance = this;
			    OnInitialize();
		    }
		    else
		    {
			    DestroyImmediate(gameObject);
			    return;
		    }
	    }

		public int CurrentScreenId
		{
			get
			{
				// -1 means no screen has started yet.
				return currentScreen == null ? -1 : currentScreen.Id;
			}
		}

		public string CurrentScreenName
		{
			get
			{
				return currentScreen == null ? string.Empty : currentScreen.name;
			}
		}


		public int ActivePopup
		{
			get
			{
				return currentScreen != null ? currentScreen.PopupCount : 0;
			}
		}


		private void OnInitialize()
	    {
		    for (int i = 0; i < screens.Count; i++)
		    {
				ScreenController screen = screens[i];
				// Dictionary.Add throws on a duplicate Id, which stops registration at that entry.
				screenDict.Add(screen.Id, screen);
		    }

		    for (int i = 0; i < popups.Count; i++)
		    {
                PopupController popup = popups[i];
                popupDict.Add(popup.Id, popup);
		    }

		    ShowFirstScreen();
	    }

	    private void ShowFirstScreen()
	    {
			ScreenController firstScreen = null;
		    // firstScreenIndex is 1-based: 2 picks screens[1] and deactivates every screen, and
		    // the transition enables the chosen one again. 0 or less keeps the first active screen
		    // in the list and deactivates the other active ones.
		    if (firstScreenIndex > 0)
		    {
			    firstScreen = screens[firstScreenIndex - 1];
                
                for (int i = 0; i < screens.Count; i++)
                {
                    ScreenController screen = screens[i];
                    screen.gameObject.SetActive(false);
                }
            }
		    else
		    {
                for (int i = 0; i < screens.Count; i++)
                {
                    ScreenController screen = screens[i];
                    if (screen.Active)
                    {
                        if (!firstScreen)
                        {
                            firstScreen = screen;
                        }
                        else
                        {
                            screen.gameObject.SetActive(false);
                        }
                    }
                }
            }

            // The first screen appears without a fade and with zero duration; if no screen was
            // found, firstScreen is null and equals currentScreen, so nothing starts.
            ScreenOptions options = ScreenOptions.Build().SetScreenFade(false).SetDuration(0);
            StartScreen(firstScreen, options, null);
        }

		public void StartScreen(int id, object arg = null)
		{
			ScreenOptions options = ScreenOptions.Build();
			StartScreen(id, options, arg);
		}

		public void StartScreen(int id, ScreenOptions options, object arg = null)
		{
			// Requests made during a running transition are dropped, not queued.
			if (isSwitchingScreen)
			{
				return;
			}

			ScreenController nextScreen = FindScreenById(id);
			if (!nextScreen)
			{
				CLog.Err (this, "Could not found screen by id " + id);
				return;
			}

			StartScreen(nextScreen, options, arg);
		}

		private void StartScreen(ScreenController screen, ScreenOptions options, object arg)
		{
			// Starting the screen that is already current does nothing.
			if (screen == currentScreen)
			{
				return;
			}

			StartCoroutine(SwitchScreenTransaction(currentScreen, screen, options, arg));
		}

		private IEnumerator SwitchScreenTransaction(ScreenController lastScreen, ScreenController nextScreen, ScreenOptions options, object arg)
		{
			isSwitchingScreen = true;
			//Change the order of newScreen and lastScreen
			//ex:unity的gameObject順序preLoadScreen在上則將screen order reverse
            SwapSlidingScreenIfNeed(lastScreen, nextScreen, options.newScreenUpon);

			// currentScreen changes before the transition ends, so popups shown meanwhile attach
			// to the new screen.
			currentScreen = nextScreen;
			// Stopping the last screen also detaches all its popups at once.
			if (lastScreen)
			{
                //停止last screen
				lastScreen.StopScreen(nextScreen.Id, options);
			}

            //nextScreen,能夠以這兩個類別收聽到事件
            nextScreen.EnableScreen();
			nextScreen.StartScreen(lastScreen ? lastScreen.Id : -1, arg, options);

            //如果有要開啟screen fade,需依options.newScreenUpon來判斷要使用提出或
            //降下的fade效果
			if (options.screenFade)
			{
				if (options.newScreenUpon)
				{
					// New screen on top: it starts transparent and fades in over the old one.
					nextScreen.canvasGroup.alpha = 0;
					yield return nextScreen.canvasGroup.DOFade(1, options.duration).WaitForCompletion();
				}
				else
				{
					// New screen below: both start opaque and the old screen, moved on top by
					// SwapSlidingScreenIfNeed, fades out to reveal it; with no last screen nothing
					// is waited for.
					if (lastScreen)
					{
						nextScreen.canvasGroup.alpha = 1;
						lastScreen.canvasGroup.alpha = 1;
						yield return lastScreen.canvasGroup.DOFade(0, options.duration).WaitForCompletion();
					}
				}
			}
			else //沒有screen fade時只需等待duration時間即可
			{
				// WaitForSeconds uses scaled time, unlike the popup detach timer.
				yield return new WaitForSeconds(options.duration);
			}

			// The old screen is disabled only after the fade or wait, so both screens are visible
			// during it.
			if (lastScreen)
			{ 
				//最後把last screen取消
				lastScreen.DisableScreen();
			}
			isSwitchingScreen = false;
		}

		private void SwapSlidingScreenIfNeed(ScreenController lastScreen, ScreenController newScreen, bool newScreenUpon)
		{
			if (lastScreen == null)
			{
				return;
			}

			// Later siblings draw on top: with the new screen at index 0 and the last at 2, an
			// upon transition moves the new one to the end; otherwise the last screen is moved to
			// the end.
			if (newScreenUpon && newScreen.transform.GetSiblingIndex() < lastScreen.transform.GetSiblingIndex())
			{
				newScreen.transform.SetAsLastSibling();
			}
			else if (!newScreenUpon && newScreen.transform.GetSiblingIndex() > lastScreen.transform.GetSiblingIndex())
			{
				lastScreen.transform.SetAsLastSibling();
			}
		}

	    private ScreenController FindScreenByName(string name)
	    {
		    for (int i = 0; i < screens.Count; i++)
		    {
			    ScreenController screen = screens[i];
			    if (screen.name.Equals(name))
			    {
				    return screen;
			    }
		    }

		    return null;
	    }

	    private ScreenController FindScreenById(int id)
	    {
		    ScreenController controller = null;
		    screenDict.TryGetValue(id, out controller);
		    return controller;
	    }

        private PopupController FindPopupById(int id)
	    {
            PopupController controller = null;
            popupDict.TryGetValue(id, out controller);
		    // A missing id is logged here and null is returned; callers must handle null.
		    if (controller == null)
		    {
				CLog.Err (this, "Could not found popup by id " + id);
		    }
		    return controller;
	    }

	    public void ShowPopup(int id, object arg = null)
	    {
		    ShowPopup(id, PopupOptions.Build(), arg);
	    }

	    public void ShowPopup(int id, PopupOptions options, object arg = null)
	    {
		    // Without a current screen there is nowhere to attach popups, so the call is ignored.
		    if (!currentScreen)
		    {
			    return;
		    }

		    PopupController popup = FindPopupById(id);
		    // A missing id logs an error and gives null, which is not attached.
		    if (popup == null || currentScreen.ContainPopup(popup))
		    {
				return;
		    }

		    currentScreen.AttachPopup(popup, options, arg);
	    }

	    public void DismissPopup(int id, bool immediately = false)
	    {
		    if (!currentScreen)
		    {
			    return;
		    }

			PopupController popup = FindPopupById(id);
		    // Also covers an unknown id, because null is never in the screen's popup list.
		    if (!currentScreen.ContainPopup(popup))
		    {
			    return;
		    }

		    // With immediately false, the popup is detached after its UPopup's dismissDuration.
		    currentScreen.DetachPopup(popup, immediately);
	    }
	}
}

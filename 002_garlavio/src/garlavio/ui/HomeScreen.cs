/*
 * Drives the main game screen as a singleton, wiring buttons to other screens and popups and
 * keeping the remove-ads button in step with the saved flag. It reacts to age and game-over
 * changes from GamePlayerPref. The shared DataManager.isGo flag is cleared while a popup is
 * attached or the screen is stopped, and set again on enable or when a popup closes outside a
 * table animation. Wins and age advances submit the high score to a leaderboard.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Collections;
using GooglePlayGames;
using UnityEngine.SocialPlatforms;

namespace garlavio.ui
{
    public class HomeScreen : UScreenAnimationBase
    {
        static HomeScreen _instance = null;

        public SkillsController SkillControl;
        public ScoreController ScoreControl;
        public Canvas Background;
        public GameObject PopupContainer;
        public SliderBarProgress SliderBar;
        public SharePicture SP;
        public GameObject BottomSectionForAds;
        public GameObject RemoveAdsButton;
        public ChangeSkin_Screen skin;
        public GameManager Manager;

        private float durations { get { return UIMaster.Instance.defaultSetting.transactionDuration; } }
        public static HomeScreen Instance
        {
            get
            {
                return _instance;
            }
        }
        /// <summary>
        /// The first instance becomes Instance; later copies destroy their whole GameObject
        /// immediately and return before anything else runs.
        /// </summary>
        void Awake()
        {
            if (_instance == null)
            {
                //If I am the first instance, make me the Singleton
                _instance = this;
            }
            else
            {
                //If a Singleton already exists and you find
                //another reference in scene, destroy it!
                DestroyImmediate(this.gameObject);
                return;
            }
        }

        // Use this for initialization
        void Start()
        {
            // A LaunchTimes of 0 or 1 counts as an early launch and opens the tutorial popup.
            if (GamePlayerPref.LaunchTimes <= 1)
            {
                this.ShowPopup(SampleR.Popup.Tutorial, null);
            }
            if (!GamePlayerPref.RemoveAds)
            {
                RemoveAdsButton.SetActive(true);

            }
            else
            {
                RemoveAdsButton.SetActive(false);
            }
            GamePlayerPref.OnAgeChanged += GamePlayerPref_OnAgeChanged;
            GamePlayerPref.OnGameOverChanged += GamePlayerPref_OnGameOverChanged;
        }

        /// <summary>
        /// Keeps Age within 0 to 4 and AgeBuy at least as high as the age reached. Example: with
        /// AgeBuy 2, Age moving to 3 raises AgeBuy to 3; Age moving to 5 is written back to the old
        /// value and leaves AgeBuy alone.
        /// </summary>
        void GamePlayerPref_OnAgeChanged(int newValue, int oldValue)
        {
            if (newValue > 4)
            {
                GamePlayerPref.Age = oldValue;
            }
            if (newValue > GamePlayerPref.AgeBuy && newValue <= 4)
            {
                GamePlayerPref.AgeBuy = newValue;
            }
        }

        void GamePlayerPref_OnGameOverChanged(bool New, bool Old)
        {
            if (New)
            {
                OnWinningCongratule();
            }
        }

        public void OnClickedSettings()
        {
            UIMaster.Instance.StartScreen(SampleR.Screen.Settings, null);
        }

        public void _Camera()
        {
            StartCoroutine(WaitTakePic(() =>
            {
                UIMaster.Instance.ShowPopup(SampleR.Popup.CameraPopup, PopupOptions.Build().SetShadowAlpha(0.8f), new CamareSnapPicture(SP.mySprite));
                SP.isProcessing = false;
            }));

        }

        /// <summary>
        /// Calls Snap, then waits until isProcessing turns true before running the callback; the
        /// callback in _Camera sets it back to false so the next wait starts fresh.
        /// </summary>
        IEnumerator WaitTakePic(System.Action Callback)
        {
            SP.Snap();
            yield return new WaitUntil(() => SP.isProcessing);
            Callback();
        }

        public void OnClickedShop()
        {
            UIMaster.Instance.StartScreen(SampleR.Screen.Shop, null);
        }
        public void OnclickChangeSkin()
        {
            UIMaster.Instance.ShowPopup(SampleR.Popup.Skin, PopupOptions.Build().SetShadowAlpha(0.7f), null);
        }
        public void OnClickShowLevelList()
        {
            UIMaster.Instance.ShowPopup(SampleR.Popup.LevelList, null);
        }
        public void OnclickBackToHome()
        {
            UIMaster.Instance.StartScreen(SampleR.Screen.Home, null);
        }
        public virtual void OnWinningCongratule()
        {
            UIMaster.Instance.StartScreen(SampleR.Screen.Congratulation, null);
            Social.ReportScore(GamePlayerPref.HighScore, "CgkIhunXhLEGEAIQBQ", s => { });
        }
        public virtual void OnNextAge()
        {
            StartCoroutine(_MovingToNextAge());
            Social.ReportScore(GamePlayerPref.HighScore, "CgkIhunXhLEGEAIQBQ", s => { });
        }

        /// <summary>
        /// Even a zero-second wait yields, so the screen change happens on a later frame rather
        /// than inside OnNextAge.
        /// </summary>
        IEnumerator _MovingToNextAge()
        {
            yield return new WaitForSeconds(0f);
            UIMaster.Instance.StartScreen(SampleR.Screen.NextAgeScreen, null);
        }
        public override void OnAttachedPopup(UPopup popup)
        {
            base.OnAttachedPopup(popup);
            DataManager.Instance.isGo = false;
        }

        /// <summary>
        /// isGo is restored only if no table animation is running, so closing a popup mid-animation
        /// leaves it false.
        /// </summary>
        public override void OnDetachedPopup(UPopup popup, bool immediately)
        {
            base.OnDetachedPopup(popup, immediately);
            if (!TableSequenceAnimation.Instance.isAnimating)
            {
                DataManager.Instance.isGo = true;
            }
            SkillControl._UpdateTextAll();
            ScoreControl._GetAndShowCurrentScore();
            ScoreControl._GetAndShowHighScore();
        }

        protected override void OnStartScreen()
        {
            base.OnStartScreen();
        }

        public override void OnStopScreen()
        {
            base.OnStopScreen();
            DataManager.Instance.isGo = false;
        }

        /// <summary>
        /// Only hides the remove-ads button here; nothing in this class sets RemoveAds back to
        /// false.
        /// </summary>
        public override void OnEnabledScreen()
        {
            base.OnEnabledScreen();
            DataManager.Instance.isGo = true;
            ScoreControl._GetAndShowCurrentScore();
            ScoreControl._GetAndShowHighScore();
            SkillControl._UpdateTextAll();
            if (GamePlayerPref.RemoveAds)
            {
                RemoveAdsButton.SetActive(false);
            }
        }

        /// <summary>
        /// Pivot y 0 puts the bottom edge at the anchored position, so with an unchanged position
        /// the section sits half its height higher than with MoveBottomDown's centred pivot.
        /// </summary>
        public void MoveBottomUp()
        {
            BottomSectionForAds.GetComponent<RectTransform>().pivot = new Vector2(0.5f, 0f);
        }

        public void MoveBottomDown()
        {
            BottomSectionForAds.GetComponent<RectTransform>().pivot = new Vector2(0.5f, 0.5f);
        }

        /// <summary>
        /// Signed-in players see this game's specific leaderboard through Play Games; otherwise
        /// sign-in is attempted and, on success, the generic Social leaderboard UI opens, while a
        /// failed sign-in shows nothing.
        /// </summary>
        public void _OpenLeaderBoard()
        {
            if (Social.localUser.authenticated)
            {
                PlayGamesPlatform.Instance.ShowLeaderboardUI("CgkIhunXhLEGEAIQBQ");
            }
            else
            {
                Social.localUser.Authenticate((bool success) =>
                {
                    if (success)
                    {
                        Social.ShowLeaderboardUI();
                    }
                });
            }
        }

        /// <summary>
        /// Sets the saved flag directly, without a purchase, and hides the button at once.
        /// </summary>
        public void _removeAds()
        {
            GamePlayerPref.RemoveAds = true;
            RemoveAdsButton.SetActive(false);
        }

        public void _ShowIntertisialThenRestart()
        {
            Manager.Replay();
        }
    }
}

/*
 * Runs the home screen's banner ads, daily reward and rewarded-ad gift box. On Start it subscribes
 * to remove-ads changes, polls for a banner until one is active or ads are removed, and grants a
 * daily reward once more than a day has passed since the stored date. It then schedules the flying
 * gift box: on the first launch the loop starts after timeAfterFirstPlayingInSeconds, otherwise
 * the first box comes after one timeBetweenAdsInSeconds interval. ShowReward leads through a
 * confirm popup to a rewarded ad, and a successful view rolls item counts in LogicReward. The
 * popup then reads those counts from shared fields that each roll overwrites.
 */
using UnityEngine;
using System.Collections;
using System;
using garlavio.ad;
using garlavio.ui;
using static garlavio.ui.SampleR;
using DG.Tweening;

public class AdController : MonoBehaviour
{
    /// <summary>
    /// Path tween for the gift box. It is shown only once a rewarded ad is available, and hidden as
    /// soon as that ad is played.
    /// </summary>
    public DOTweenPath RewardFlyingBox;

    [Tooltip("Time Between Reward Box")]
    public float timeBetweenAdsInSeconds = 240;

    [Tooltip("Trong Lần đầu tiên chơi. Chỉ hiện sau khoảng thời gian này")]
    public float timeAfterFirstPlayingInSeconds = 600;

    public HomeScreen HomeScreenScript;

    /// <summary>
    /// Lets RewardFirstTimePlay show its popup at most once for the life of this component.
    /// </summary>
    private bool isReceive = false;

    /// <summary>
    /// Written by LogicReward and read right after by the reward popup; each roll resets all three
    /// to zero first.
    /// </summary>
    private int cleanCount, undoCount, magicCount;

    /// <summary>
    /// Set by Awake to the first instance; later instances remove their own component.
    /// </summary>
    private static AdController _isntace;
    public static AdController Instance
    {
        get
        {
            return _isntace;
        }
    }


    // Use this for initialization
    void Start()
    {
        // Subscribing here lets a purchase of ad removal during the session hide the banner at
        // once.
        GamePlayerPref.OnRemoveAdsChanged += OnSeeRemoveAdsChanged;
        if (!GamePlayerPref.RemoveAds)
        {
            StartCoroutine(CheckBannerHaveDownloaded(0.7f));
        }

        CheckIfGiveDailyReWard();

        OnstartRewardAndAdsLogic();
    }

    public void RewardFirstTimePlay()
    {
        if(GamePlayerPref.LaunchTimes <= 1)
        {
            if (!isReceive)
            {
                isReceive = true;
                // First-launch reward is a fixed 3 of each item, with no roll.
                UIMaster.Instance.ShowPopup(Popup.RewardPopup, new RewardPopupArg("Daily Reward", "You get:", 3, 3, 3));
            }
        }
    }
    //Kiểm tra nếu đã hết 1 ngày thì nhận thưởng
    private void CheckIfGiveDailyReWard()
    {
        System.DateTime now = System.DateTime.Now;
        // On a first launch or with no stored date, only the current time is recorded, so no daily
        // reward is given that day.
        if (IsFirstTimeplaying() || GamePlayerPref.DateLastTimePlay == string.Empty)
        {
            GamePlayerPref.DateLastTimePlay = now.ToString();
        }
        else if (System.Convert.ToDateTime(GamePlayerPref.DateLastTimePlay).AddDays(1) < now)
        {
            // A reward needs more than 24 hours since the stored time. For example, stored Monday
            // 09:00 and now Tuesday 10:00 gives a reward, but Tuesday 08:00 does not. The date is
            // written with ToString and parsed with Convert.ToDateTime, which both use the current
            // culture.
            GiveDailyReward();
            GamePlayerPref.DateLastTimePlay = now.ToString();
        }
    }

    //Nhận thưởng mỗi ngày
    public void GiveDailyReward()
    {
        // Daily reward rolls between 3 and 5 items in total. The popup takes the counts in the
        // order undo, clean, magic.
        LogicReward(3, 5, Constants.CleanChance, Constants.UndoChance, Constants.MagicChance);
        UIMaster.Instance.ShowPopup(Popup.RewardPopup, new RewardPopupArg("Daily Reward", "You get:", undoCount, cleanCount, magicCount));
    }

    //Nhận thường sau khi xem ADS
    public void RewardingAfterFinishAds()
    {
        // Rewarded ads roll between 1 and 3 items in total.
        LogicReward(1, 3, Constants.CleanChance, Constants.UndoChance, Constants.MagicChance);
        UIMaster.Instance.ShowPopup(Popup.RewardPopup, new RewardPopupArg("Reward", "You receive:", undoCount, cleanCount, magicCount));
    }

    /// <summary>
    /// Rolls in two stages. The first picks the total from the Low, Medium and High bands; for 3
    /// and 5 these give 3, (3+5)/2 = 4 or 5. The second assigns each item to clean, undo or magic
    /// by weight.
    /// </summary>
    public void LogicReward(int minItems, int maxItems, int cleanChance, int undoChance, int magicChance)
    {

        #region "Clac random numbers"
        int itemsNumber = 0;
        int maxChance = Constants.HighItemsChance + Constants.LowItemsChance + Constants.MediumItemsChance;

        // Random.Range with ints excludes the upper bound, so the roll covers 1 to maxChance
        // inclusive.
        int chance = UnityEngine.Random.Range(1, maxChance + 1);         //assigning random chances values.
        if (chance <= Constants.LowItemsChance)
        {
            itemsNumber = minItems;
        }
        else if (chance <= Constants.LowItemsChance + Constants.MediumItemsChance)
        {
            itemsNumber = (minItems + maxItems) / 2;
        }
        else if (chance <= maxChance)
        {
            itemsNumber = maxItems;
        }

        // maxChance is reused here as the sum of the three item weights.
        maxChance = cleanChance + undoChance + magicChance;
        cleanCount = 0; undoCount = 0; magicCount = 0;

        for (int i = 1; i <= itemsNumber; i++)
        {
            // Each item is rolled independently. With weights of 2, 3 and 5, a roll of 1–2 gives
            // clean, 3–5 gives undo and 6–10 gives magic.
            int rewardedItem = UnityEngine.Random.Range(1, maxChance + 1);     //assigning random chances values.
            if (rewardedItem <= cleanChance)                                          //assigning Clean If drop chance falls into selected item chance. 
            {
                cleanCount++;
            }
            else if (rewardedItem <= cleanChance + undoChance)                                      //assigning rewarded item Undo
            {
                undoCount++;
            }
            else if (rewardedItem <= maxChance)                                      //assigning rewarded Magic
            {
                magicCount++;
            }
        }
        #endregion
    }


    /// <summary>
    /// Reacts only when ad removal turns on: it hides the banner and moves the home screen's bottom
    /// part down.
    /// </summary>
    private void OnSeeRemoveAdsChanged(bool newvalue, bool last)
    {
        if (newvalue == true)
        {
            AdsMaster.HideBanner();
            HomeScreenScript.MoveBottomDown();
        }
    }

    /// <summary>
    /// Each pass stops when ads have been removed; otherwise it requests the banner and stops once
    /// the banner unit reports active, moving the bottom part up. If neither happens it waits
    /// `times` seconds and tries again.
    /// </summary>
    IEnumerator CheckBannerHaveDownloaded(float times)
    {
        bool done = false;
        do
        {
            // The assignment inside the condition sets done from RemoveAds, so removed ads end the
            // loop without showing a banner.
            if(!(done = GamePlayerPref.RemoveAds))
            {
                AdsMaster.ShowBanner();
                if (done = AdsMaster.IsActivedBannerUnit())
                {
                    HomeScreenScript.MoveBottomUp();
                }
            }
            if (!done)
            {
                yield return new WaitForSeconds(times);
            }
        } while (!done);
    }

    public void ShowReward()
    {
        // Only a "Yes" answer (s true) goes on to the ad; "No" does nothing.
        UIMaster.Instance.ShowPopup(Popup.ConfirmPopup, new ConfirmPopupArg("Ads Reward", "Do you want to watch ads to receive this reward?", "Yes", "No", (s) =>
        {
            if (s)
            {
                //Check nếu chưa có ADS. chờ đến cuối frame mới check lại. Còn nếu có thì hiển thị ADS luôn. tránh case popup hiện lên nhanh quá.
                StartCoroutine(WaitEndFrameToCheckDownload());
            }
        }));
    }

    IEnumerator WaitEndFrameToCheckDownload()
    {
        // When a rewarded ad is ready, the gift box is hidden and the ad's result decides between
        // granting the reward and the failure hook.
        if (AdsMaster.HasReward())
        {
            RewardFlyingBox.gameObject.SetActive(false);
            AdsMaster.ShowReward((success) =>
            {
                if (success)
                {
                    RewardingAfterFinishAds();
                }
                else
                {
                    OnFailWatchAds();
                }
            });
        }
        else
        {
            yield return new WaitForEndOfFrame();
        }
    }


    /// <summary>
    /// Empty hook for a failed or skipped rewarded ad; subclasses may override it.
    /// </summary>
    [HideInInspector]
    public virtual void OnFailWatchAds()
    {
    }

    IEnumerator WaitEndFrameToShowPopup(int num)
    {
        yield return new WaitForSeconds(.5f);
        UIMaster.Instance.ShowPopup(Popup.ConfirmPopup, new ConfirmPopupArg("Reward", "RewardAds", "Ok", (s) =>
        {
        }
        ));
    }

    /// <summary>
    /// Polls every 10 seconds until a rewarded ad is ready, then shows the box and ends. Each
    /// interval of WaitBeforeNextAdreward starts a new poll, so several can be waiting at once.
    /// </summary>
    public IEnumerator StartGiftBoxAnimation()
    {
        while (true)
        {
            if (AdsMaster.HasReward())
            {
                RewardFlyingBox.gameObject.SetActive(true);
                RewardFlyingBox.DOPlay();
                // DORestart rewinds the path so the box always flies from the start of its route.
                RewardFlyingBox.DORestart();

                yield break;
            }
            yield return new WaitForSeconds(10);
        }
    }

    #region Reward after first start
    void OnstartRewardAndAdsLogic()
    {
        CheckIfFistTimePlay();
    }

    private void CheckIfFistTimePlay()
    {
        if (IsFirstTimeplaying())
        {
            StartCoroutine(WaitAndDo(timeAfterFirstPlayingInSeconds, () =>
            {
                StartCoroutine(StartGiftBoxAnimation());
                StartCoroutine(WaitBeforeNextAdreward());
            }));
        }
        else
        {
            StartCoroutine(WaitBeforeNextAdreward());
        }
    }

    private bool IsFirstTimeplaying()
    {
        // A launch count of 1 or less counts as the first play, the same test RewardFirstTimePlay
        // uses.
        return GamePlayerPref.LaunchTimes <= 1;
    }


    IEnumerator WaitAndDo(float time, System.Action callback)
    {
        yield return new WaitForSeconds(time);
        callback();
    }

    /// <summary>
    /// Never ends on its own; like any coroutine it stops only with this component's GameObject.
    /// </summary>
    IEnumerator WaitBeforeNextAdreward()
    {
        while (true)
        {
            yield return new WaitForSeconds(this.timeBetweenAdsInSeconds);
            StartCoroutine(StartGiftBoxAnimation());
        }
    }
    #endregion
    void Awake()
    {
        if (_isntace == null)
        {
            _isntace = this;
        }
        else
        {
            // Only this component is destroyed, not its GameObject.
            DestroyImmediate(this);
        }
    }
}

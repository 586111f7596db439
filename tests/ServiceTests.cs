/*
 * Covers the game's links to outside services and its shared UI plumbing. These include social
 * sign-in, achievements and leaderboards, analytics hits, Facebook events, screenshots, toasts,
 * the back key, the debug panel, and UIMaster screen and popup switching. Most tests go through
 * Resume, which writes a one-snapshot save and marks the start as a repeat launch before
 * StartGame, so play begins on the home screen with known blocks. Results are read from what the
 * services record: LocalPlatform achievements and scores, Manager.Client.SentHits, FB.LoggedEvents
 * and the captured log lines.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Facebook.Unity;
using garlavio.ui;
using GarlavioStart;
using SA.Analytics.Google;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.Purchasing;
using UnityEngine.SocialPlatforms;
using UnityEngine.UI;
using Xunit;

public class ServiceTests : GameTest
{
    /// <summary>
    /// The cast throws if Social.Active holds any other platform, so these tests need the local
    /// platform active.
    /// </summary>
    static LocalPlatform Platform { get { return (LocalPlatform)Social.Active; } }

    static string Current { get { return UIMaster.Instance.CurrentScreenName; } }

    /// <summary>
    /// Each sent hit is unescaped before the substring check, so tests can write plain text such as
    /// "ea=Use Magic" even when the hit carries %20.
    /// </summary>
    static bool Hit(string part) { return Manager.Client.SentHits.Any(h => Uri.UnescapeDataString(h).Contains(part)); }

    /// <summary>
    /// First throws when no screen has the given id.
    /// </summary>
    static ScreenController ScreenOf(int id) { return UIMaster.Instance.screens.First(s => s.Id == id); }

    static bool Shown(string name) { return Host.Find(name).activeInHierarchy; }

    /// <summary>
    /// A second launch (no tutorial, no first-play reward) on a board given as (a, b, level) triples.
    /// </summary>
    void Resume(params int[] blocks)
    {
        var board = new int[4, 4];
        for (int a = 0; a < 4; a++)
            for (int b = 0; b < 4; b++) board[a, b] = -1;
        // Values are read as (a, b, level) triples: Resume(2, 0, 5, 3, 0, 5) puts level-5 blocks
        // on tiles[2, 0] and tiles[3, 0]. A length that is not a multiple of three runs past the
        // array.
        for (int i = 0; i < blocks.Length; i += 3) board[blocks[i], blocks[i + 1]] = blocks[i + 2];
        PlayerPrefs.SetInt("GamePlayerPref.LaunchTimes", 1);
        WriteSave(board);
        StartGame();
    }

    [Fact]
    public void CameraShowsTheSnapWithTheScoreAndShareWritesAPng()
    {
        // The score stored before launch is the one the camera popup prints.
        PlayerPrefs.SetInt("GamePlayerPref.Score", 36);
        Resume(0, 0, 1);

        Assert.True(Host.Click("Camera"));
        Assert.True(Shown("CameraPopup"));
        Assert.NotNull(Find<Image>("Picture").sprite);
        // The picture is the very sprite object the home screen holds, checked by reference.
        Assert.Same(HomeScreen.Instance.SP.mySprite, Find<Image>("Picture").sprite);
        Assert.Equal("36", Text("PictureScore"));

        Assert.True(Host.Click("Share"));
        // Share writes exactly one PNG into the data folder, recognised by the standard file
        // signature: byte 0x89 followed by "PNG".
        byte[] png = File.ReadAllBytes(Directory.GetFiles(DataPath, "*.png").Single());
        Assert.Equal(new byte[] { 0x89, (byte)'P', (byte)'N', (byte)'G' }, png.Take(4));

        Assert.True(Host.Click("CameraClose"));
        Assert.False(Shown("CameraPopup"));
    }

    [Fact]
    public void GooglePlaySignsInReportsAchievementsAndShowsTheLeaderboard()
    {
        // LoginTimes starts at 2, and the result below depends on the machine's network.
        PlayerPrefs.SetInt("GamePlayerPref.LoginTimes", 2);
        Resume(2, 0, 5, 3, 0, 5);
        Assert.False(Social.localUser.authenticated);

        Host.Click("Settings");
        Host.Click("Login");
        EngineHost.Run(11f);
        // Without a network the game only retries every minute and never signs in.
        bool online = Application.internetReachability != NetworkReachability.NotReachable;
        Assert.Equal(online, Social.localUser.authenticated);
        // Online, sign-in succeeds and LoginTimes goes back to 0; offline it stays at 2.
        Assert.Equal(online ? 0 : 2, GamePlayerPref.LoginTimes);
        Host.Click("SettingsBack");

        // The two level-5 blocks merge into one level-6 block on tiles[3, 0], which reports an
        // achievement at 100 percent progress.
        Host.Swipe(150, 150);
        Assert.Equal(6, Board()[3, 0]);
        Assert.Equal(100, Platform.Achievements["CgkIhunXhLEGEAIQCQ"]);

        // Continuing to the next age buys it (AgeBuy 1) and completes a second achievement.
        Host.Click("NextAge");
        Host.Click("Continue");
        Assert.Equal(1, GamePlayerPref.AgeBuy);
        Assert.Equal(100, Platform.Achievements["CgkIhunXhLEGEAIQAQ"]);

        Host.Click("Leaderboard");
        // The leaderboard button logs the current high score against the leaderboard.
        Assert.Contains("[social] leaderboard CgkIhunXhLEGEAIQBQ: " + GamePlayerPref.HighScore, Logs);
    }

    [Fact]
    public void GameOverReportsTheBestScoreToTheLeaderboard()
    {
        PlayerPrefs.SetInt("GamePlayerPref.HighScore", 500);
        var blocks = new List<int>();
        // (a + b) % 2 lays a checkerboard of levels 0 and 1, for example tiles[0, 0] = 0, tiles[0,
        // 1] = 1 and tiles[1, 0] = 1. No neighbours match, so the full board has no move left.
        for (int a = 0; a < 4; a++)
            for (int b = 0; b < 4; b++) blocks.AddRange(new[] { a, b, (a + b) % 2 });
        Resume(blocks.ToArray());

        // The swipe ends the game, and the leaderboard receives exactly one score, the stored best
        // of 500.
        Host.Swipe(150, 150);

        Assert.Equal("CongratulationScreen", Current);
        Assert.Equal(new long[] { 500 }, Platform.Scores["CgkIhunXhLEGEAIQBQ"]);
    }

    [Fact]
    public void AnalyticsGetsSkillPurchaseAgeAndErrorHits()
    {
        // Three of each item lets magic, clean and undo each be used.
        PlayerPrefs.SetInt("GamePlayerPref.Magic", 3);
        PlayerPrefs.SetInt("GamePlayerPref.Clean", 3);
        PlayerPrefs.SetInt("GamePlayerPref.Return", 3);
        // Level-0 blocks go on tiles[0, 0] and tiles[1, 0], and a level-2 block goes on tiles[2,
        // 0].
        Resume(0, 0, 0, 1, 0, 0, 2, 0, 2);

        Host.Click("Magic");
        // Magic is used by tapping a block, here tiles[0, 0], and its hit is checked after the
        // tap.
        Host.Tap(0, 0);
        Assert.True(Hit("ec=Game&ea=Use Magic"));
        Host.Click("Clean");
        Assert.True(Hit("ec=Game&ea=Use Clean"));
        Host.Click("Undo");
        Assert.True(Hit("ec=Game&ea=Use Undo"));

        Host.Click("Shop");
        Host.Click("Buyx5Clean");
        Assert.True(Hit("ea=Purchase clicked&el=Clicked com.garlavio.clean5"));
        // A declined purchase sends both a click hit and a failure hit that carries the cause.
        Assert.True(Hit("ea=Purchase failed&el=Failed com.garlavio.clean5 for PaymentDeclined"));

        Host.Click("ShopBack");
        Host.Click("NextAge");
        Host.Click("Continue");
        Assert.True(Hit("ec=Game&ea=Start Age1"));

        // Two failures reach analytics as exception hits: an error logged through Debug, and the
        // parse failure from typing "none" as a score. The second is reported under its exception
        // type's name.
        Debug.LogError("boom");
        Host.Type("ScoreInput", "none");
        Host.Click("PostScore");
        Assert.True(Hit("t=exception&exd=boom"));
        Assert.True(Hit("t=exception&exd=FormatException"));
    }

    [Fact]
    public void FacebookStartsAndLogsPurchases()
    {
        Resume(0, 0, 0);
        // Facebook is initialised right after launch.
        Assert.True(FB.IsInitialized);

        Host.Click("Shop");
        Host.Click("Buyx5magic");
        UnityPurchasing.TestPaysNextPurchase();
        Host.Click("Buyx5undo");

        // The events are recorded in click order: the declined magic5 purchase, then the paid
        // undo5 one.
        Assert.Equal(new[] { "Purchase Failed: com.garlavio.magic5 .Cause: PaymentDeclined", "Purchase Completed: com.garlavio.undo5" }, FB.LoggedEvents);
    }

    [Fact]
    public void BackKeyClosesTheTopPopupGoesBackAndQuitsFromHome()
    {
        Resume(0, 0, 0);

        // Escape first closes the open popup. On a screen it returns to the screen it came from.
        Host.Click("LevelList");
        Host.Key(KeyCode.Escape);
        Assert.False(Shown("LevelListPopup"));
        Host.Click("Shop");
        Host.Key(KeyCode.Escape);
        Assert.Equal("HomeScreen", Current);
        Host.Click("Settings");
        Host.Click("Language");
        Host.Key(KeyCode.Escape);
        Assert.Equal("SettingsScreen", Current);
        Host.Key(KeyCode.Escape);
        Assert.Equal("HomeScreen", Current);

        // On the home screen Escape asks to quit. A second Escape dismisses the dialog without
        // quitting, while Yes quits.
        Host.Key(KeyCode.Escape);
        Assert.Equal("Quit", Text("DialogTitle"));
        Host.Key(KeyCode.Escape);
        Assert.False(Shown("ConfirmPopup"));
        Assert.False(EngineHost.QuitRequested);

        Host.Key(KeyCode.Escape);
        Host.Click("Yes");
        Assert.True(EngineHost.QuitRequested);
        // Quitting writes PlayerPrefs.json with the launch count raised from 1 to 2.
        Assert.Contains("\"GamePlayerPref.LaunchTimes\":2", File.ReadAllText(Path.Combine(DataPath, "PlayerPrefs.json")));
    }

    [Fact]
    public void ToastShowsAndCancelsAfterItsTime()
    {
        StartGame();

        // A toast is logged as soon as it is printed.
        Toast.PrintToast("Saved");
        Assert.Contains("[toast] Saved", Logs);

        // With a 2-second time and a host, the cancellation is not logged at 1.9 seconds but is by
        // 2.1.
        Toast.PrintToast("Bye", 2f, AdController.Instance);
        Assert.Contains("[toast] Bye", Logs);
        EngineHost.Run(1.9f);
        Assert.DoesNotContain("[toast] cancelled: Bye", Logs);
        EngineHost.Run(0.2f);
        Assert.Contains("[toast] cancelled: Bye", Logs);
    }

    [Fact]
    public void DebugPanelShowsTheGiftBoxScreensAndTypedScores()
    {
        Resume(0, 0, 0);

        Assert.False(Shown("RewardBox"));
        // The debug button shows the gift box without waiting for its timer.
        Host.Click("BoxReward");
        Assert.True(Shown("RewardBox"));

        Host.Type("ScoreInput", "1234");
        Host.Click("PostScore");
        // PostScore sends the typed score to the leaderboard id used by the debug panel, and
        // UpScoreToCloud stores it as the high score.
        Assert.Equal(new long[] { 1234 }, Platform.Scores["LEADERBOARD_ID_PLACEHOLDER"]);
        Host.Click("UpScoreToCloud");
        Assert.Equal(1234, GamePlayerPref.HighScore);
        // Blanking both labels shows that UpdateScore rewrites them from the stored score and high
        // score.
        Find<Text>("Score").text = Find<Text>("HighScore").text = "";
        Host.Click("UpdateScore");
        Assert.Equal("0", Text("Score"));
        Assert.Equal("1234", Text("HighScore"));

        Host.Click("NextAge");
        Assert.Equal("NextAgeScreen", Current);
        // The debug panel's NextAge and Losing buttons jump straight to their screens.
        Host.Click("Losing");
        Assert.Equal("CongratulationScreen", Current);
    }

    [Fact]
    public void ScreensFadeOrWaitPopupsGetAShadowAndDragThresholdFollowsDpi()
    {
        // Screen.dpi is set before launch; at 254 dpi the drag threshold comes out at 50 pixels.
        UnityEngine.Screen.dpi = 254f;
        Resume(0, 0, 0);
        Assert.Equal(50, EventSystem.current.pixelDragThreshold);

        ScreenController home = ScreenOf(SampleR.Screen.Home), shop = ScreenOf(SampleR.Screen.Shop);
        // The default switch fades the shop in. At 0.15 seconds its alpha is partway and the home
        // screen is still active; by 0.35 seconds the fade is done and home is hidden.
        UIMaster.Instance.StartScreen(SampleR.Screen.Shop);
        EngineHost.Run(0.15f);
        Assert.InRange(shop.canvasGroup.alpha, 0.2f, 0.8f);
        Assert.True(home.gameObject.activeSelf);
        EngineHost.Run(0.2f);
        Assert.Equal(1f, shop.canvasGroup.alpha);
        Assert.False(home.gameObject.activeSelf);

        // Without the fade the current screen name changes at once, but the shop stays active
        // until the 2-second duration has passed.
        UIMaster.Instance.StartScreen(SampleR.Screen.Home, ScreenOptions.Build().SetScreenFade(false).SetDuration(2f));
        EngineHost.Run(1.5f);
        Assert.Equal("HomeScreen", Current);
        Assert.True(shop.gameObject.activeSelf);
        EngineHost.Run(0.6f);
        Assert.False(shop.gameObject.activeSelf);

        Host.Click("Skin");
        // The popup's first child is a shadow image with alpha 0.7.
        Transform shadow = UIMaster.Instance.popups.First(p => p.Id == SampleR.Popup.Skin).transform.GetChild(0);
        Assert.Equal("Shadow", shadow.name);
        Assert.Equal(0.7f, shadow.GetComponent<Image>().color.a, 3);
    }

    [Fact]
    public void SwitchesDuringATransitionAreDroppedAndAnOpenPopupIsNotShownAgain()
    {
        Resume(0, 0, 0);

        UIMaster.Instance.StartScreen(SampleR.Screen.Shop);
        // A switch requested while another is running is dropped: the shop opens and settings
        // stays inactive.
        UIMaster.Instance.StartScreen(SampleR.Screen.Settings);
        EngineHost.Run(0.5f);
        Assert.Equal("ShopScreen", Current);
        Assert.False(ScreenOf(SampleR.Screen.Settings).gameObject.activeSelf);
        Host.Click("ShopBack");

        var gift = new RewardPopupArg("Gift", "", 1, 0, 0);
        // Showing an already open popup again does nothing: the gift of one undo item is granted
        // once and one popup counts as active.
        UIMaster.Instance.ShowPopup(SampleR.Popup.RewardPopup, gift);
        UIMaster.Instance.ShowPopup(SampleR.Popup.RewardPopup, gift);
        Assert.Equal(1, GamePlayerPref.Return);
        Assert.Equal(1, UIMaster.Instance.ActivePopup);

        // An unknown popup id shows nothing and leaves switching working.
        UIMaster.Instance.ShowPopup(999);
        Assert.Equal(1, UIMaster.Instance.ActivePopup);
        UIMaster.Instance.StartScreen(SampleR.Screen.Shop);
        EngineHost.Run(0.5f);
        Assert.Equal("ShopScreen", Current);
    }

    [Fact]
    public void DialogShowsItsOneButtonAndAnswersOncePerPress()
    {
        Resume(0, 0, 0);
        var answers = new List<bool>();

        // This argument form has a single button labelled Ok, so No is hidden and Yes answers
        // true.
        UIMaster.Instance.ShowPopup(SampleR.Popup.ConfirmPopup, new ConfirmPopupArg("Note", "Saved", "Ok", answers.Add));
        EngineHost.Run(0.5f);
        Assert.True(Shown("Yes"));
        Assert.Equal("Ok", Text("YesText"));
        Assert.False(Shown("No"));
        Host.Click("Yes");

        // The back key answers no.
        UIMaster.Instance.ShowPopup(SampleR.Popup.ConfirmPopup, new ConfirmPopupArg("Sure?", "Really?", "Yes", "No", answers.Add));
        EngineHost.Run(0.5f);
        Assert.True(Shown("No"));
        Host.Key(KeyCode.Escape);

        // The one-button dialog answered true and the two-button one answered false.
        Assert.Equal(new[] { true, false }, answers);
        Assert.False(Shown("ConfirmPopup"));

        // A dialog without a callback runs none of the earlier ones.
        UIMaster.Instance.ShowPopup(SampleR.Popup.ConfirmPopup, new ConfirmPopupArg("Note", "Done", "Ok", OnClick: null));
        EngineHost.Run(0.5f);
        Host.Click("Yes");
        Assert.Equal(new[] { true, false }, answers);
        Assert.False(Shown("ConfirmPopup"));
    }
}

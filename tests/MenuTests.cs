/*
 * Drives the home screen's menus and popups end to end by clicking named objects. Each test seeds
 * PlayerPrefs or a save file and launches through GameTest. It then checks GamePlayerPref values,
 * UI text, MasterAudio state, store and Facebook records and the captured log lines. SecondLaunch
 * marks the start as a repeat launch, which keeps the first-launch tutorial closed, and Row0
 * builds boards for WriteSave. Purchases here are declined unless
 * UnityPurchasing.TestPaysNextPurchase runs right before them, so several tests check the declined
 * path first and then the paid one.
 */
using System;
using System.Linq;
using DarkTonic.MasterAudio;
using Facebook.Unity;
using garlavio.ad;
using garlavio.ui;
using GarlavioStart;
using UnityEngine;
using UnityEngine.Purchasing;
using Xunit;

public class MenuTests : GameTest
{
    /// <summary>
    /// Reaches one part of a skin row; for example, Row(2, "Lock") is the lock overlay under the
    /// object named Age2.
    /// </summary>
    static GameObject Row(int age, string part) { return Host.Find("Age" + age).transform.Find(part).gameObject; }

    static float Y(string name) { return Host.Find(name).transform.position.y; }

    /// <summary>
    /// Total of the three item counts, so a grant can be checked as the difference from a value
    /// read earlier.
    /// </summary>
    static int Items() { return GamePlayerPref.Return + GamePlayerPref.Clean + GamePlayerPref.Magic; }

    // Level-0 blocks on tiles[0, 0] .. tiles[count - 1, 0], the rest empty.
    static int[,] Row0(int count)
    {
        var board = new int[4, 4];
        // i / 4 is the first index and i % 4 the second. With count 2, i = 0 and i = 4 set
        // tiles[0, 0] and tiles[1, 0] to level 0, while i = 8 fails 2 < 2 and stays empty.
        foreach (int i in Enumerable.Range(0, 16)) board[i / 4, i % 4] = i / 4 < count && i % 4 == 0 ? 0 : -1;
        return board;
    }

    static void SecondLaunch()
    {
        // A stored launch count of 1 makes this start a repeat launch, so the tutorial of the
        // first launch does not open.
        PlayerPrefs.SetInt("GamePlayerPref.LaunchTimes", 1);
        StartGame();
    }

    [Fact]
    public void SkinPopupSwitchesUnlockedAgesAndSellsTheNextAge()
    {
        // Age 1 is the selected age and AgeBuy 1 marks ages up to 1 as bought, so rows 0 and 1 are
        // open and row 2 is locked.
        PlayerPrefs.SetInt("GamePlayerPref.Age", 1);
        PlayerPrefs.SetInt("GamePlayerPref.AgeBuy", 1);
        SecondLaunch();

        Host.Click("Skin");
        Assert.False(Row(0, "Lock").activeSelf);
        Assert.False(Row(1, "Lock").activeSelf);
        Assert.True(Row(2, "Lock").activeSelf);
        // The indicator sits level with the text of the selected age's row.
        Assert.Equal(Row(1, "Text").transform.position.y, Y("SkinIndicator"));

        Host.Click("Age0");
        Assert.Equal("Change to Stone Age?", Text("DialogMessage"));
        Host.Click("Yes");
        // Four seconds lets the switch finish and return to HomeScreen. The indicator position is
        // compared to three decimal places.
        EngineHost.Run(4f);
        Assert.Equal(0, GamePlayerPref.Age);
        Assert.Equal(Row(0, "Text").transform.position.y, Y("SkinIndicator"), 3);
        Assert.Equal("HomeScreen", UIMaster.Instance.CurrentScreenName);

        Host.Click("Skin");
        // Without a paid purchase the store declines, so AgeBuy stays 1 and row 2 keeps its lock.
        Host.Click("Age2");
        Host.Click("Yes");
        Assert.Equal(1, GamePlayerPref.AgeBuy);
        Assert.True(Row(2, "Lock").activeSelf);

        // Both values are read before the paid purchase, which adds 11 - highest - 1 to Notify1;
        // with HighestLevelThisAge at 3 it rises by 7.
        int notices = GamePlayerPref.Notify1, highest = GamePlayerPref.HighestLevelThisAge;
        UnityPurchasing.TestPaysNextPurchase();
        Host.Click("Age2");
        Host.Click("Yes");
        Assert.Equal(2, GamePlayerPref.AgeBuy);
        Assert.False(Row(2, "Lock").activeSelf);
        Assert.Equal(notices + 11 - highest - 1, GamePlayerPref.Notify1);
        // Buying age 2 unlocks it without moving the selected age away from 0.
        Assert.Equal(0, GamePlayerPref.Age);
    }

    [Fact]
    public void RewardPopupGivesTheFirstPlayItemsAndADailyRewardAfterADay()
    {
        StartGame();
        Host.Click("Play");
        // The first press of Play grants three of each item, shown in the popup and stored, nine
        // in all.
        Assert.Equal(new[] { "3", "3", "3" }, new[] { Text("RewardUndo"), Text("RewardClean"), Text("RewardMagic") });
        Assert.Equal(9, Items());
        Host.Click("Ok");

        // Quitting and relaunching within the same day shows no reward.
        Relaunch();
        Assert.False(Host.Find("RewardPopup").activeInHierarchy);

        // Moving the last play time back by a day and a minute makes the next launch grant the
        // daily reward.
        GamePlayerPref.DateLastTimePlay = DateTime.Now.AddDays(-1).AddMinutes(-1).ToString();
        Relaunch();
        Assert.True(Host.Find("RewardPopup").activeInHierarchy);
        Assert.Equal("Daily Reward", Text("RewardTitle"));
        int undo = int.Parse(Text("RewardUndo")), clean = int.Parse(Text("RewardClean")), magic = int.Parse(Text("RewardMagic"));
        // The daily reward holds three to five items in total, added on top of the three of each
        // from the first play.
        Assert.InRange(undo + clean + magic, 3, 5);
        Assert.Equal(new[] { 3 + undo, 3 + clean, 3 + magic }, new[] { GamePlayerPref.Return, GamePlayerPref.Clean, GamePlayerPref.Magic });
    }

    [Fact]
    public void GiftBoxAfterItsTimerRewardsWatchingAnAd()
    {
        SecondLaunch();
        // At 230 seconds the gift box is still hidden and by 245 it shows, so its timer ends
        // within that window.
        EngineHost.Run(230f);
        Assert.False(Host.Find("RewardBox").activeSelf);
        EngineHost.Run(15f);
        Assert.True(Host.Find("RewardBox").activeSelf);

        Host.Click("RewardBox");
        // Confirming plays a reward ad, hides the box and opens the reward popup with one to three
        // items in total.
        Host.Click("Yes");
        Assert.Contains("[ads] reward ad watched", Logs);
        Assert.False(Host.Find("RewardBox").activeSelf);
        Assert.Equal("Reward", Text("RewardTitle"));
        Assert.InRange(Items(), 1, 3);
    }

    [Fact]
    public void BannerLiftsTheBottomBarUntilAdsAreRemoved()
    {
        SecondLaunch();
        Assert.True(AdsMaster.IsActivedBannerUnit());
        // While the banner is active the bottom bar's pivot sits on its bottom edge (y = 0). Once
        // ads are removed it returns to the centre (y = 0.5).
        Assert.Equal(new Vector2(0.5f, 0f), Find<RectTransform>("BottomBar").pivot);

        UnityPurchasing.TestPaysNextPurchase();
        Host.Click("RemoveAds");
        Assert.True(GamePlayerPref.RemoveAds);
        Assert.False(AdsMaster.IsActivedBannerUnit());
        Assert.Equal(new Vector2(0.5f, 0.5f), Find<RectTransform>("BottomBar").pivot);
        Assert.False(Host.Find("RemoveAds").activeSelf);

        // The removal is stored, so after a relaunch the banner and the RemoveAds button stay off.
        Relaunch();
        Assert.False(AdsMaster.IsActivedBannerUnit());
        Assert.False(Host.Find("RemoveAds").activeSelf);
    }

    [Fact]
    public void ShopBuysThroughTheStoreAndGrantsOnlyAPaidPurchaseOnce()
    {
        SecondLaunch();
        Host.Click("Shop");
        int items = Items();
        // Each entry pairs a button suffix with a product suffix: "x25all all25" means the button
        // Buyx25all and the product id ending in all25.
        string[] products = { "x5Clean clean5", "x5magic magic5", "x5undo undo5", "x25Clean clean25", "x25magic magic25", "x25Undo undo25", "x25all all25", "RemoveAds removeads", "UnlockAge unlockage" };
        foreach (string[] product in products.Select(p => p.Split(' ')))
        {
            Assert.True(Host.Click("Buy" + product[0]));
            Assert.Contains("[store] com.garlavio." + product[1] + " not paid", Logs);
            Assert.Contains("Purchase Failed: com.garlavio." + product[1] + " .Cause: PaymentDeclined", FB.LoggedEvents);
        }
        // Exactly nine failure log lines and nine URL-encoded analytics hits mean one report of
        // each kind per declined click. Nothing was granted: no items, no ad removal and no age.
        Assert.Equal(9, Logs.Count(l => l.StartsWith("Purchase of ") && l.EndsWith(" failed")));
        Assert.Equal(9, Logs.Count(l => l.Contains("ea=Purchase%20failed")));
        Assert.Equal(items, Items());
        Assert.False(GamePlayerPref.RemoveAds);
        Assert.Equal(0, GamePlayerPref.AgeBuy);

        UnityPurchasing.TestPaysNextPurchase();
        // Only the first of the two clicks is paid. all25 adds 25 to each of the three items, so
        // the total grows by 75 once, and the second, declined click adds nothing.
        Host.Click("Buyx25all");
        Host.Click("Buyx25all");
        Assert.Equal(items + 75, Items());
        Assert.Contains(Logs, l => l.Contains("ea=Purchase%20completed&el=Purchased%20com.garlavio.all25"));

        Host.Click("ShopBack");
        Host.Click("Skin");
        // Clearing the list leaves only the two unlock attempts, the declined one and then the
        // paid one. Both sides are sorted, so the order within the list does not matter.
        FB.LoggedEvents.Clear();
        Host.Click("Unlock");
        UnityPurchasing.TestPaysNextPurchase();
        Host.Click("Unlock");
        string[] reported = { "Clicked On Buy Item", "Purchase Failed", "Clicked On Buy Item", "Purchase Completed" };
        Assert.Equal(reported.Select(r => r + ": com.garlavio.unlockage").OrderBy(r => r), FB.LoggedEvents.OrderBy(r => r));
        Assert.Equal(1, GamePlayerPref.AgeBuy);
    }

    [Fact]
    public void SettingsTogglesMuteAreSavedAndReopenInTheSavedPose()
    {
        SecondLaunch();
        Host.Click("Settings");
        // Sound mutes the mixer and Music mutes the playlists; the second Music click unmutes the
        // playlists again.
        Host.Click("Sound");
        Assert.True(MasterAudio.MixerMuted);
        Host.Click("Music");
        Assert.True(MasterAudio.PlaylistsMuted);
        Host.Click("Music");
        Assert.False(MasterAudio.PlaylistsMuted);
        // After a tenth of a second the sound switch shows its off state.
        EngineHost.Run(0.1f);
        Assert.Equal("Sound off", Text("SoundOff"));
        Assert.True(Host.Find("SoundOff").activeSelf);
        Assert.False(Host.Find("SoundOn").activeSelf);

        Host.Click("Language");
        Assert.Equal("LanguageScreen", UIMaster.Instance.CurrentScreenName);
        Host.Click("LanguageBack");
        Assert.Equal("SettingsScreen", UIMaster.Instance.CurrentScreenName);
        Host.Click("SettingsBack");
        Assert.Equal("HomeScreen", UIMaster.Instance.CurrentScreenName);

        // The mute choices are stored. After a relaunch the mixer is still muted and the playlists
        // are not, and the sound handle rests at its off position while the music handle rests at
        // its on position.
        Relaunch();
        Host.Click("Settings");
        Assert.True(MasterAudio.MixerMuted);
        Assert.False(MasterAudio.PlaylistsMuted);
        Assert.Equal(Find<SoundSetting>("Sound").DefaultOffPosition, Host.Find("SoundHandle").transform.localPosition);
        Assert.Equal(Find<SoundSetting>("Music").DefaultOnPosition, Host.Find("MusicHandle").transform.localPosition);
    }

    [Fact]
    public void SoundsAndMusicFollowThePlay()
    {
        // Row0(2) puts level-0 blocks on tiles[0, 0] and tiles[1, 0], which the swipe below
        // merges.
        WriteSave(Row0(2));
        SecondLaunch();
        // The home screen plays the clip named "music". The shop and settings screens switch to
        // "UIGame" and play the Button sound, and going back restores "music".
        Func<string> music = () => MasterAudio.OnlyPlaylistController.CurrentPlaylistClip.name;
        Assert.Equal("music", music());
        Host.Click("Shop");
        Assert.Equal("UIGame", music());
        Assert.Contains("[sound] Button", Logs);
        Host.Click("ShopBack");
        Assert.Equal("music", music());
        Host.Click("Settings");
        Assert.Equal("UIGame", music());
        Host.Click("SettingsBack");
        Assert.Equal("music", music());

        Host.Swipe(150, 150);
        Assert.Contains("[sound] Combine", Logs);
        // Losing opens the congratulation screen. Within two seconds it plays the Congratulation
        // sound and exactly four Firework sounds.
        Host.Click("Losing");
        EngineHost.Run(2f);
        Assert.Contains("[sound] Congratulation", Logs);
        Assert.Equal(4, Logs.Count(l => l == "[sound] Firework"));
    }

    [Fact]
    public void FirstLaunchTutorialAnimatesTheHandDropsTheBoardAndGivesHints()
    {
        // No launch count is stored, so this is a first launch. The tutorial opens over a board
        // with one level-0 block on tiles[0, 0].
        WriteSave(Row0(1));
        StartGame();
        Assert.True(Host.Find("TutorialPopup").activeInHierarchy);
        Vector3 hand = Host.Find("Hand").transform.localPosition;
        // The hand is animated, so half a second later it has moved.
        EngineHost.Run(0.5f);
        Assert.NotEqual(hand, Host.Find("Hand").transform.localPosition);
        Assert.Equal("Swipe to slide the houses and merge matching ones.", Text("TutorialText"));

        // Play lifts the board by more than one unit. Two seconds after Ok it is back where it
        // landed, and play is enabled through isGo.
        float landed = Table.tiles[3, 3].transform.position.y;
        Host.Click("Play");
        Assert.True(Table.tiles[3, 3].transform.position.y > landed + 1f);
        Host.Click("Ok");
        EngineHost.Run(2f);
        Assert.Equal(landed, Table.tiles[3, 3].transform.position.y, 3);
        Assert.True(DataManager.Instance.isGo);
        Host.Swipe(150, 150);
        // The swipe slides the single block from tiles[0, 0] to tiles[3, 0].
        Assert.Equal(0, Board()[3, 0]);

        // On the first launch the Undo, Magic and Clean buttons show their hint text in turn.
        Host.Click("Undo");
        Assert.Equal("Undo brings back the board as it was before your last move.", Text("TutorialText"));
        Host.Click("Magic");
        Assert.Equal("Magic: tap a block to raise it one level.", Text("TutorialText"));
        Host.Click("BackMagic");
        Host.Click("Clean");
        Assert.Equal("Clean clears the lowest blocks from the board.", Text("TutorialText"));
        // None of these steps logged an error or an exception.
        Assert.DoesNotContain(Logs, l => l.StartsWith("Exception") || l.StartsWith("Error"));

        // FadeSequenceAnim(0f) fades the tiles and the block to alpha 0 within the four seconds
        // run afterwards. SetupForAnimation then raises the board 15 units above where it landed
        // and turns isGo off.
        TableSequenceAnimation.Instance.FadeSequenceAnim(0f);
        EngineHost.Run(4f);
        Assert.All(Table.tiles.Cast<Tile>(), t => Assert.Equal(0f, t.GetComponent<SpriteRenderer>().color.a));
        Assert.Equal(0f, Table.tiles[0, 0].block.GetComponent<SpriteRenderer>().color.a);
        TableSequenceAnimation.Instance.SetupForAnimation();
        Assert.Equal(landed + 15f, Table.tiles[3, 3].transform.position.y, 3);
        Assert.False(DataManager.Instance.isGo);

        // With Age set to 1, the relaunch shows no tutorial text.
        GamePlayerPref.Age = 1;
        Relaunch();
        Assert.False(Host.Find("TutorialText").activeSelf);
    }

    [Fact]
    public void RewardTiersGiveTheMinimumMidpointOrMaximumOfTheWeightedItem()
    {
        // The chance constants are static fields, so each round sets all six of them and
        // ResetStatics restores them for the next test.
        SecondLaunch();
        string[] shown = { "RewardClean", "RewardUndo", "RewardMagic" };
        for (int tier = 0; tier < 3; tier++)
        {
            // Each round weights exactly one tier and one item. In round 1 only MediumItemsChance
            // and UndoChance are 1, so the popup shows "4" for undo and "0" for the others. The
            // shown array is ordered Clean, Undo, Magic to match the tier index.
            Constants.LowItemsChance = Constants.CleanChance = tier == 0 ? 1 : 0;
            Constants.MediumItemsChance = Constants.UndoChance = tier == 1 ? 1 : 0;
            Constants.HighItemsChance = Constants.MagicChance = tier == 2 ? 1 : 0;
            AdController.Instance.GiveDailyReward();
            EngineHost.Run(0.5f);
            for (int i = 0; i < 3; i++) Assert.Equal(i == tier ? (3 + tier).ToString() : "0", Text(shown[i]));
            Host.Click("Ok");
        }
        // The three rounds granted 3, 4 and 5, the minimum, midpoint and maximum of the reward
        // range.
        Assert.Equal(new[] { 3, 4, 5 }, new[] { GamePlayerPref.Clean, GamePlayerPref.Return, GamePlayerPref.Magic });
    }
}

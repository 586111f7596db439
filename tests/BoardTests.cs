/*
 * Plays the board game end to end through the test host. Each test seeds prefs under the
 * GamePlayerPref prefix and a save of board snapshots, then starts or relaunches the game. It
 * swipes, taps tiles or clicks named objects, then checks the board, the state table, prefs, the
 * current screen, label texts and logged sound and ad lines. Boards are 4 by 4 arrays of block
 * levels with -1 for an empty tile, and Saved turns a state table entry into that form so it
 * compares directly with Board(). Timed steps, such as the new-board animation or the fireworks,
 * are advanced with EngineHost.Run before their results are checked.
 */
using System.Linq;
using GarlavioStart;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class BoardTests : GameTest
{
    /// <summary>
    /// Marks an empty tile; it equals the -1 that Saved writes for every empty cell, so literals
    /// written with it compare equal to saved and live boards.
    /// </summary>
    const int _ = -1;

    // Boards are written [a, b]: each inner row is one a, from a = 0.
    static readonly int[,] Small = { { 0, _, _, 1 }, { 0, _, _, _ }, { _, _, _, _ }, { _, _, _, _ } };
    /// <summary>
    /// Levels 0 and 1 alternate like a checkerboard, so no two neighbours match and no move is
    /// possible: a swipe on this board ends the game.
    /// </summary>
    static readonly int[,] Stuck = { { 0, 1, 0, 1 }, { 1, 0, 1, 0 }, { 0, 1, 0, 1 }, { 1, 0, 1, 0 } };
    /// <summary>
    /// Holds one block each of levels 1 and 2 and two of level 0, at [0, 0] and [3, 3]; Clean
    /// targets the two level-0 blocks, and Magic refuses the level-2 one.
    /// </summary>
    static readonly int[,] Steps = { { 0, _, _, _ }, { _, 1, _, _ }, { _, _, 2, _ }, { _, _, _, 0 } };

    /// <summary>
    /// Writes under the prefix that the GamePlayerPref properties read back, so a value set before
    /// StartGame or Relaunch is the one the game starts with, as the score label test shows.
    /// </summary>
    static void Pref(string name, int value) { PlayerPrefs.SetInt("GamePlayerPref." + name, value); }

    static string Screen { get { return garlavio.ui.UIMaster.Instance.CurrentScreenName; } }

    // A second launch (no tutorial, no first-play reward) on this save.
    void Resume(params int[][,] save)
    {
        Pref("LaunchTimes", 1);
        // The save is written before the start so that the game loads it; when several boards are
        // given, the last one is laid on the table.
        WriteSave(save);
        StartGame();
    }

    static int[,] Saved(int i)
    {
        // A negative index counts from the end: with two snapshots, Saved(-1) reads index 1, the
        // newest.
        int[,] s = Table.stateTable[i < 0 ? Table.stateTable.Count + i : i];
        var levels = new int[4, 4];
        for (int a = 0; a < 4; a++)
            for (int b = 0; b < 4; b++) levels[a, b] = s[a, b] < 0 ? -1 : s[a, b];
        return levels;
    }

    [Fact]
    public void RelaunchLaysTheSavedBoardAgain()
    {
        Pref("LaunchTimes", 1);
        StartGame();
        int[,] board = Board();

        Relaunch();

        Assert.Equal(board, Board());
        // The board from the first start holds two blocks, and the relaunch lays both again from
        // the save.
        Assert.Equal(2, Blocks());
    }

    [Fact]
    public void SwipeSlidesMergesScoresSpawnsAndSaves()
    {
        Resume(Small);

        // Blocks move toward a = 3: the two level-0 blocks at b = 0 merge into level 1 at [3, 0],
        // the level-1 block at [0, 3] slides to [3, 3], and then one block spawns.
        Host.Swipe(150, 150);

        int[,] board = Board();
        Assert.Equal(1, board[3, 0]);
        Assert.Equal(1, board[3, 3]);
        Assert.Equal(3, Blocks());
        // Every cell except 12 ([3, 0]) and 15 ([3, 3]) is empty (-1) apart from the spawned
        // block, so the maximum gives the spawned block's level.
        int spawned = Enumerable.Range(0, 16).Where(i => i != 12 && i != 15).Max(i => board[i / 4, i % 4]);
        // From a score of 0, the move adds the level score of the merged result plus that of the
        // spawned block.
        Assert.Equal(Table.scoreLevel[1] + Table.scoreLevel[spawned], GamePlayerPref.Score);
        Assert.Contains("[sound] Combine", Logs);
        // The move appends one snapshot to the single loaded one.
        Assert.Equal(2, Table.stateTable.Count);
        Assert.Equal(board, Saved(-1));
    }

    [Fact]
    public void ScoreLabelsFollowThePrefs()
    {
        Pref("Score", 120);
        Pref("HighScore", 500);
        Resume(Small);
        Assert.Equal("120", Text("Score"));
        Assert.Equal("500", Text("HighScore"));

        // Setting the properties updates both labels at once, with no frame run in between.
        GamePlayerPref.Score = 130;
        GamePlayerPref.HighScore = 900;

        Assert.Equal("130", Text("Score"));
        Assert.Equal("900", Text("HighScore"));
    }

    [Fact]
    public void GameOverShowsTheScoreAndANewBestThenBackHomeStartsANewBoard()
    {
        Pref("Score", 100);
        Pref("HighScore", 50);
        Resume(Stuck);

        Host.Swipe(150, 150);
        EngineHost.Run(1f);

        Assert.Equal("CongratulationScreen", Screen);
        Assert.Equal("100", Text("FinalScore"));
        // The score of 100 beats the stored best of 50, so it becomes the best and the BestScore
        // badge shows.
        Assert.Equal(100, GamePlayerPref.HighScore);
        Assert.True(Host.Find("BestScore").activeInHierarchy);
        Assert.Contains("[sound] Congratulation", Logs);
        Assert.Equal(4, Logs.Count(l => l == "[sound] Firework"));
        Assert.Equal(4, EngineHost.Objects.Count(o => o.name.StartsWith("Firework") && o.activeInHierarchy));

        Host.Click("BackHome");
        // Four seconds cover the interstitial and the new board's animation, which in the replay
        // test needs about 3.7 seconds to add a third block to the first two.
        EngineHost.Run(4f);

        Assert.Contains("[ads] interstitial shown", Logs);
        Assert.Equal("HomeScreen", Screen);
        Assert.Equal(0, GamePlayerPref.Score);
        Assert.Equal(3, Blocks());
    }

    [Fact]
    public void HomeBeforeTheFireworksEndLeavesTheScreensSwitching()
    {
        Resume(Small);
        Host.Click("Losing");

        // Home is clicked with no time run after the losing screen opens, so its fireworks have
        // not ended; the switch to settings must still happen with no exception logged.
        Host.Click("BackHome");
        Host.Click("Settings");

        Assert.Equal("SettingsScreen", Screen);
        Assert.DoesNotContain(Logs, l => l.StartsWith("Exception"));
    }

    [Fact]
    public void UndoBringsBackTheBoardBeforeTheLastMove()
    {
        // Return holds the undos left, and each undo spends one.
        Pref("Return", 2);
        Resume(Small);
        Host.Swipe(150, 150);

        // The swipe left two snapshots; undo drops the newest, lays the one before it and leaves a
        // single snapshot.
        Host.Click("Undo");

        Assert.Equal(Small, Board());
        Assert.Equal(1, GamePlayerPref.Return);
        Assert.Equal("1", Text("UndoCount"));
        Assert.Single(Table.stateTable);
    }

    [Fact]
    public void CleanClearsTheLowestLevelThenOpensTheShopWhenNothingIsLeft()
    {
        Pref("Clean", 2);
        Resume(Steps);

        // In the first age Clean removes the level-0 blocks, here those at [0, 0] and [3, 3], and
        // spends one use.
        Host.Click("Clean");

        Assert.Equal(new[,] { { _, _, _, _ }, { _, 1, _, _ }, { _, _, 2, _ }, { _, _, _, _ } }, Board());
        Assert.Equal(1, GamePlayerPref.Clean);
        Assert.Equal("HomeScreen", Screen);

        // No level-0 block is left, so this use clears nothing: the shop opens and the count stays
        // at 1.
        Host.Click("Clean");

        Assert.Equal("ShopScreen", Screen);
        Assert.Equal(1, GamePlayerPref.Clean);
    }

    [Fact]
    public void MagicMarksTheLowerLevelsAndATapRaisesOneBlock()
    {
        Pref("Magic", 2);
        Resume(Steps);

        Host.Click("Magic");
        // Blocks below the top level are marked for Magic, and the top-level block at [2, 2] is
        // greyed.
        Assert.True(Table.tiles[0, 0].block.checkMagicSkill);
        Assert.Equal((Color)new Color32(107, 107, 107, 255), Table.tiles[2, 2].block.GetComponent<SpriteRenderer>().color);
        // BackMagic removes the marks, restores the colour and leaves isGo true.
        Host.Click("BackMagic");
        Assert.False(Table.tiles[0, 0].block.checkMagicSkill);
        Assert.Equal(Color.white, Table.tiles[2, 2].block.GetComponent<SpriteRenderer>().color);
        Assert.True(DataManager.Instance.isGo);

        Host.Click("Magic");
        // Tapping a marked block raises it one level (0 to 1), spends one Magic, clears the other
        // marks and saves a snapshot.
        Host.Tap(0, 0);

        Assert.Equal(1, Board()[0, 0]);
        Assert.Equal(1, GamePlayerPref.Magic);
        Assert.False(Table.tiles[1, 1].block.checkMagicSkill);
        Assert.True(DataManager.Instance.isGo);
        Assert.Equal(2, Table.stateTable.Count);
        Assert.Equal(Board(), Saved(-1));
    }

    [Fact]
    public void ReplayConfirmsPlaysTheInterstitialUnlessAdsAreRemovedAndRestarts()
    {
        Pref("Score", 300);
        Resume(Steps);

        Host.Click("Replay");
        // Replay asks for confirmation first, and the four Steps blocks stay on the board until
        // Yes is clicked.
        Assert.Equal("You are about to reset the Game.", Text("DialogMessage"));
        Assert.Equal(4, Blocks());
        Host.Click("Yes");

        Assert.Contains("[ads] interstitial shown", Logs);
        Assert.Equal(0, GamePlayerPref.Score);
        // The new board starts with two blocks while the table sequence animation runs; after 3.7
        // seconds a third block has been added and isGo is true.
        Assert.Equal(2, Blocks());
        Assert.True(TableSequenceAnimation.Instance.isAnimating);
        EngineHost.Run(3.7f);
        Assert.Equal(3, Blocks());
        Assert.True(DataManager.Instance.isGo);

        // With RemoveAds set, the same replay shows no interstitial but still restarts the board.
        GamePlayerPref.RemoveAds = true;
        Logs.Clear();
        Host.Click("Replay");
        Host.Click("Yes");
        Assert.DoesNotContain("[ads] interstitial shown", Logs);
        Assert.Equal(2, Blocks());
    }

    [Fact]
    public void LevelBarFollowsTheBiggestBlockAndTheLastLevelMovesToTheNextAge()
    {
        Pref("Level", 7);
        Pref("HighestLevelThisAge", 7);
        Pref("Notify0", 2);
        Resume(new[,] { { 0, _, _, _ }, { _, _, _, _ }, { 7, _, _, _ }, { 7, _, _, _ } });
        // The label shows the level plus one over the age's level count, so Level 7 gives 8/9.
        Assert.Equal("8/9", Text("Level"));
        Assert.Equal("2", Text("UnlockNotice"));

        // The two level-7 blocks at b = 0 merge into level 8, the last level of the first age, so
        // the label reads 9/9, Notify0 rises by one and the next-age screen opens.
        Host.Swipe(150, 150);

        Assert.Equal("9/9", Text("Level"));
        Assert.Equal(3, GamePlayerPref.Notify0);
        Assert.Equal("NextAgeScreen", Screen);

        Host.Click("Continue");

        // Continue moves to age 1, with its own background, tile sprite and eleven levels, and
        // starts a new board of two blocks; the third arrives after the animation.
        Assert.Equal(1, GamePlayerPref.Age);
        Assert.Equal("HomeScreen", Screen);
        Assert.Equal("background1", Find<RawImage>("Background").texture.name);
        Assert.Equal("age1_tile", Table.tiles[0, 0].GetComponent<SpriteRenderer>().sprite.name);
        Assert.Equal("1/11", Text("Level"));
        Assert.Equal(2, Blocks());
        EngineHost.Run(3.7f);
        Assert.Equal(3, Blocks());

        // A launch with a pending restart starts the next age with its best level at zero.
        Pref("HighestLevelThisAge", 5);
        Pref("NeedRestartOnStart", 1);
        Relaunch();
        // The pending restart moves the game from age 1 to age 2 during the launch.
        Assert.Equal(2, GamePlayerPref.Age);
        Assert.Equal(0, GamePlayerPref.HighestLevelThisAge);
    }

    [Fact]
    public void LevelListShowsReachedHousesAndReturnsItsItems()
    {
        Resume(Steps);
        Assert.Equal("2", Text("UnlockNotice"));

        Host.Click("LevelList");

        Transform houses = Host.Find("Houses").transform;
        var items = houses.Cast<Transform>().Where(t => t.gameObject.activeSelf).ToList();
        // The list shows all nine levels of the age: the reached levels 0 to 2 show their house
        // sprites, and the rest show a lock.
        Assert.Equal(9, items.Count);
        Assert.Equal(new[] { "age0_level0", "age0_level1", "age0_level2", "lock", "lock", "lock", "lock", "lock", "lock" },
            items.Select(t => t.GetComponent<Image>().sprite.name));
        // A locked item shows its level's block value, which doubles at each level from 2 at level
        // 0, so item 8 shows 2 to the ninth power, 512.
        Assert.Equal("512", items[8].GetComponent<LockBlock>().numberLevel.text);
        // Opening the list clears the unlock notice count.
        Assert.Equal(0, GamePlayerPref.Notify0);
        Assert.Equal("0", Text("UnlockNotice"));

        Host.Click("LevelListClose");

        // Closing hides every item and resets the shown ones to the lock sprite.
        Assert.DoesNotContain(houses.Cast<Transform>(), t => t.gameObject.activeSelf);
        Assert.All(items, t => Assert.Equal("lock", t.GetComponent<Image>().sprite.name));
    }

    // Rules.

    [Fact]
    public void AMoveMergesEachBlockOnce()
    {
        // Along a: b = 0 holds 2,2,2,2 and b = 1 holds 4,2,2; both become 4,4.
        Resume(new[,] { { 0, 1, _, _ }, { 0, 0, _, _ }, { 0, 0, _, _ }, { 0, _, _, _ } });

        Host.Swipe(150, 150);

        int[,] board = Board();
        Assert.Equal(new[] { 1, 1, 1, 1 }, new[] { board[2, 0], board[3, 0], board[2, 1], board[3, 1] });
        // Four level-1 blocks plus the one spawned block.
        Assert.Equal(5, Blocks());
        // No level 2 appears, so a block made by a merge is not merged again in the same move.
        Assert.DoesNotContain(2, board.Cast<int>());
    }

    [Fact]
    public void AFullBoardWithAnEqualNeighbourIsNotOver()
    {
        // No equal neighbours but the one pair: first along b (the swipe goes along a), then along a.
        int[,] board = { { 0, 1, 2, 3 }, { 4, 5, 6, 7 }, { 0, 1, 2, 3 }, { 4, 5, 6, 6 } };
        Resume(board);
        Host.Swipe(150, 150);
        // The swipe runs along a, where no pair meets, so nothing moves or spawns, and the equal
        // pair along b keeps the game going.
        Assert.Equal(board, Board());
        Assert.False(GamePlayerPref.GameOver);
        Assert.Equal("HomeScreen", Screen);

        // Now the only equal pair is [2, 3] and [3, 3], neighbours along a, and the next swipe
        // takes the other direction.
        board[3, 3] = 3;
        WriteSave(board);
        Relaunch();
        Host.Swipe(-150, 150);
        Assert.Equal(board, Board());
        Assert.False(GamePlayerPref.GameOver);
        Assert.Equal("HomeScreen", Screen);
    }

    [Fact]
    public void TheSaveKeepsEverySnapshotAndResumesTheLast()
    {
        int[,] first = { { 0, _, _, _ }, { _, _, _, _ }, { _, _, _, _ }, { _, _, _, 0 } };
        // Three snapshots are written and the last, Small, is laid; the swipe then adds a fourth.
        Resume(first, Steps, Small);
        Assert.Equal(Small, Board());
        Host.Swipe(150, 150);
        var states = Enumerable.Range(0, 4).Select(Saved).ToList();

        Relaunch();

        // The relaunch reads back all four snapshots unchanged and lays the newest.
        Assert.Equal(states, Enumerable.Range(0, Table.stateTable.Count).Select(Saved));
        Assert.Equal(states[3], Board());
        Assert.Equal(first, states[0]);
    }

    [Fact]
    public void UndoWithOneStateOpensTheShopAndSpendsNothing()
    {
        Pref("Return", 2);
        Resume(Small);

        // With only the loaded snapshot there is nothing to go back to, so undo opens the shop
        // instead.
        Host.Click("Undo");

        Assert.Equal("ShopScreen", Screen);
        Assert.Equal(2, GamePlayerPref.Return);
        Assert.Equal(Small, Board());
    }

    [Fact]
    public void CleanFromTheThirdAgeClearsTwoLevels()
    {
        Pref("Age", 2);
        Pref("AgeBuy", 2);
        Pref("Clean", 1);
        Resume(Steps);

        // From age 2 on, Clean removes levels 0 and 1, leaving only the level-2 block, and spends
        // the last use.
        Host.Click("Clean");

        Assert.Equal(new[,] { { _, _, _, _ }, { _, _, _, _ }, { _, _, 2, _ }, { _, _, _, _ } }, Board());
        Assert.Equal(0, GamePlayerPref.Clean);
    }

    [Fact]
    public void MagicOnATopLevelBlockChangesAndSpendsNothing()
    {
        Pref("Magic", 2);
        Resume(Steps);

        Host.Click("Magic");
        // Tapping the top-level block changes nothing, spends nothing and saves no snapshot.
        Host.Tap(2, 2);

        Assert.Equal(Steps, Board());
        Assert.Equal(2, GamePlayerPref.Magic);
        Assert.Single(Table.stateTable);
    }

    // Mended faults.

    [Fact]
    public void GameOverKeepsAHigherBestScore()
    {
        Pref("Score", 100);
        Pref("HighScore", 500);
        Resume(Stuck);

        // The best score of 500 stays because 100 is lower, and the BestScore badge stays hidden.
        Host.Swipe(150, 150);

        Assert.Equal("CongratulationScreen", Screen);
        Assert.Equal(500, GamePlayerPref.HighScore);
        Assert.False(Host.Find("BestScore").activeInHierarchy);
    }

    [Fact]
    public void AnAgeSwitchLeavesOneBackgroundEffect()
    {
        Resume(Small);
        Transform fx = Host.Find("FX").transform;
        // FX already holds one effect, and three extra children are added to it.
        for (int i = 0; i < 3; i++) new GameObject("Extra" + i).transform.SetParent(fx);
        Assert.Equal(4, fx.childCount);

        Host.Click("NextAge");
        Host.Click("Continue");

        // After the age switch FX holds only the new age's effect.
        Assert.Equal(1, fx.childCount);
        Assert.StartsWith("FX1", fx.GetChild(0).name);
    }
}

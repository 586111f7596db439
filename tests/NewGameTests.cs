/*
 * Checks a first launch on an empty data folder: a new game with two blocks of level 0 or 1, a
 * score of zero and one saved snapshot on disk.
 */
using System.IO;
using Xunit;

public class NewGameTests : GameTest
{
    [Fact]
    public void NewGameLaysTwoLowBlocksWithScoreZeroAndSavesTheState()
    {
        StartGame();

        int[,] board = Board();
        Assert.Equal(2, Blocks());
        foreach (int level in board) Assert.True(level <= 1);
        Assert.Equal(0, GamePlayerPref.Score);
        Assert.Equal("0", Text("Score"));
        Assert.True(File.Exists(Path.Combine(DataPath, "savedGame.gd")));
        Assert.Single(Table.stateTable);
    }
}

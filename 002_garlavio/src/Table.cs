/*
 * Runs a 4x4 merge board: blocks slide in a swipe direction, and two blocks of the same level
 * merge. Init lays out the tiles and either rebuilds the last saved board or spawns two starting
 * blocks. MoveBlock moves every block, SaveStateIfMoved records a snapshot 0.15 s later if
 * anything moved, and Update spawns a new block whenever spawnWaiting is set. stateTable is an
 * undo history: SaveState appends the board and rewrites savedGame.gd, while ReturnState restores
 * the previous entry. The grid, history and flags are static, so all instances share them.
 */
using UnityEngine;
using System.IO;
using System;
using garlavio;
using System.Collections.Generic;
using System.Collections;

public class Table : MonoBehaviour
{

    private float xTable = 0f;
    private float yTable = 0f;
    /// <summary>
    /// Height that lifts a block above its tile; blockPos adds it as well.
    /// </summary>
    public static float yBlock = 0.4f;

    /// <summary>
    /// Cleared by MovingBlock before each decision. CheckGameOver then uses it as its result,
    /// setting it true if any empty cell or equal neighbour remains.
    /// </summary>
    public static bool moved = true;
    /// <summary>
    /// Set outside this class. SpawnBlock clears it, so each set causes exactly one spawn in
    /// Update.
    /// </summary>
    public static bool spawnWaiting = false;
    /// <summary>
    /// Vertical base for each value of the second tile index, 0.73 apart.
    /// </summary>
    public static readonly float[] gridY = { 0.95f, 1.68f, 2.41f, 3.14f };

    /// <summary>
    /// Points for a block of level n are 2^(n+1); for example, level 3 gives 16. Valid levels are 0
    /// to 18.
    /// </summary>
    public static readonly int[] scoreLevel = { 2, 4, 8, 16, 32, 64, 128, 256, 512, 1024, 2048, 4096, 8192, 16384, 32768, 65536, 131072, 262144, 524288 };
    /// <summary>
    /// Undo history. The last entry is the current board, and each entry holds levels indexed
    /// [first, second], with -999999 for an empty cell.
    /// </summary>
    public static List<int[,]> stateTable = new List<int[,]>();

    public bool movedWithDistance;

    public static Tile[,] tiles = new Tile[4, 4];

    public GameObject tile;
    public GameObject block;

    /// <summary>
    /// Counts how many blocks slid or merged during a swipe; SaveStateIfMoved reads it and resets
    /// it.
    /// </summary>
    public int numberBlockMoved = 0;

    /// <summary>
    /// Counts down from 16 as tiles are created, so tiles made later are drawn behind earlier ones.
    /// </summary>
    private int tileSortingOrder = 16;

    /// <summary>
    /// Pending points, which move into GamePlayerPref.Score only when AddScore runs after the next
    /// spawn.
    /// </summary>
    private int score = 0;

    private int BlockX;
    private int BlockY;

    private Vector2 moveDirection = Vector2.zero;

    private Color colorTile = new Color32(107, 107, 107, 255);

    private void Awake()
    {
        Application.targetFrameRate = 55;
    }

    private void Start()
    {
        SoundController.Instance.TurnOnMusicGamePlay();
        this.AddListener<BackToGameMessage>(HandleBackToGame);
        this.AddListener<AddScoreMessage>(HandleAddScore);
    }

    private void HandleAddScore(AddScoreMessage message, object sender)
    {
        score += scoreLevel[message.Level];
    }

    private void HandleBackToGame(BackToGameMessage message, object sender)
    {
        // Called before the loop, which clears the magic flags again, and before the board is
        // saved as a snapshot.
        HideLevelCanUpgrade();
        for (int y = 0; y <= 3; y++)
        {
            for (int x = 0; x <= 3; x++)
            {
                // Nếu block đang có item
                if (tiles[x, y].block != null)
                {
                    tiles[x, y].block.checkMagicSkill = false;
                }
            }
        }

        SaveState();
    }

    // Wait for adding new block and calculate score
    private void Update()
    {
        // When a spawn is pending it adds one block, then moves the pending points into the saved
        // score.
        if (spawnWaiting)
        {
            int spawnLevel = 1;
            // Random.value is below 0.8 about 80% of the time, so new blocks are level 0 at that
            // rate and level 1 otherwise.
            if (UnityEngine.Random.value < 0.8f)
            {
                spawnLevel = 0;
            }
            SpawnBlock(spawnLevel);

            AddScore();
        }
    }

    //xác định xem vùng ta dừng có thực sự di chuyển dc 1 khoảng cách nào đó không?
    private IEnumerator SaveStateIfMoved()
    {
        // MoveBlock starts this before moving any block. isGo stays false for 0.15 s, which gives
        // the moves time to register. A snapshot is kept only if at least one block moved, so a
        // swipe that changes nothing adds no undo entry.
        DataManager.Instance.isGo = false;
        yield return new WaitForSeconds(0.15f);
        if (numberBlockMoved > 0)
        {
            movedWithDistance = true;
        }
        else
        {
            movedWithDistance = false;
        }

        if (movedWithDistance)
        {
            SaveState();
            numberBlockMoved = 0;
        }
        DataManager.Instance.isGo = true;
    }

    public void Init()
    {
        // Builds the grid once. xTable and yTable shift after each tile and are never reset.
        // Example: tile [0,0] has xTable = -0.94 and lands at (0.01, 1.35), tile [0,1] at (-0.93,
        // 2.08), and tile [1,0] at (0.95, 2.08), because each row adds 3.5 after four steps of
        // -0.94.
        GamePlayerPref.GameOver = false;
        //table
        for (int y = 0; y <= 3; y++)
        {
            for (int x = 0; x <= 3; x++)
            {
                xTable -= 0.94f;
                GameObject obj = Instantiate(tile, blockPos(y, x), Quaternion.Euler(0, 0, 0));
                tiles[y, x] = obj.GetComponent<Tile>();
                // Sorting orders run from 16 down to 1 in creation order.
                tiles[y, x].GetComponent<SpriteRenderer>().sortingOrder = tileSortingOrder;
                tiles[y, x].GetComponent<SpriteRenderer>().sprite = AgesSetting.Instance.Ages[GamePlayerPref.Age].TileType;
                tileSortingOrder--;
            }

            yTable += 0.73f;
            xTable += 3.5f;
        }

        // A saved game is rebuilt from the last snapshot in the file, so the whole history comes
        // back and undo stays possible.
        if (File.Exists(Application.persistentDataPath + "/savedGame.gd"))
        {
            using (FileStream file = File.Open(Application.persistentDataPath + "/savedGame.gd", FileMode.Open))
                stateTable = ReadStates(file);
            for (int y = 0; y <= 3; y++)
            {
                for (int x = 0; x <= 3; x++)
                {
                    // Any value above -100 counts as a block level; the -999999 marker means
                    // empty.
                    if (stateTable[stateTable.Count - 1][y, x] > -100)
                    {
                        var obj = PoolingMaster.Instance.Spawn(block);
                        obj.transform.position = blockPos(y, x);
                        obj.GetComponent<SpriteRenderer>().sprite = AgesSetting.Instance.Ages[GamePlayerPref.Age].Level[stateTable[stateTable.Count - 1][y, x]];
                        obj.GetComponent<Block>().level = stateTable[stateTable.Count - 1][y, x];
                        obj.GetComponent<SpriteRenderer>().sortingOrder = tiles[y, x].GetComponent<SpriteRenderer>().sortingOrder + 20;

                        // Replaces the blockPos position; a block always sits on its tile raised
                        // by yBlock.
                        obj.transform.position = new Vector2(tiles[y, x].transform.position.x, tiles[y, x].transform.position.y + yBlock);

                        tiles[y, x].Attach(obj.GetComponent<Block>());
                    }

                }
            }
            SliderBarProgress.Instance.FindBiggestLevelInsideStateTable(tiles);
        }
        else
        {
            MyGA.ReportStartAge(GamePlayerPref.Age);

            // New game: the saved score is zeroed, then two blocks of level 0 or 1 are spawned.
            GamePlayerPref.Score = 0;

            SpawnBlock(UnityEngine.Random.Range(0, 2));
            SpawnBlock(UnityEngine.Random.Range(0, 2));

            if (GamePlayerPref.Age == GamePlayerPref.AgeBuy && GamePlayerPref.HighestLevelThisAge == 0 && GamePlayerPref.Level == 0)
            {
                SliderBarProgress.Instance.ChangeNotifyUnlockHouse(1);
            }

            // Drops the points the two starting blocks added, then stores the first snapshot.
            score = 0;
            SaveState();
        }
    }

    /// <summary>
    /// True when some block is below the threshold level and some block is at or above it. The
    /// threshold is 1 for Age below 2 and 2 otherwise. A board of only low blocks, or only high
    /// ones, returns false.
    /// </summary>
    public bool CheckToClean()
    {
        for (int y = 0; y <= 3; y++)
        {
            for (int x = 0; x <= 3; x++)
            {
                if (tiles[y, x].block != null)
                {
                    // kiểm tra nếu ta có block thì mới hiện.
                    if (GamePlayerPref.Age < 2)
                    {
                        if (tiles[y, x].block.level < 1)
                        {
                            for (int y1 = 0; y1 <= 3; y1++)
                            {
                                for (int x1 = 0; x1 <= 3; x1++)
                                {
                                    if (tiles[y1, x1].block != null)
                                    {
                                        if (tiles[y1, x1].block.level >= 1)
                                        {
                                            return true;
                                        }
                                    }
                                }
                            }
                        }
                    }
                    else
                    {
                        if (tiles[y, x].block.level < 2)
                        {
                            for (int y1 = 0; y1 <= 3; y1++)
                            {
                                for (int x1 = 0; x1 <= 3; x1++)
                                {
                                    if (tiles[y1, x1].block != null)
                                    {
                                        if (tiles[y1, x1].block.level >= 2)
                                        {
                                            return true;
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }
        return false;
    }

    /// <summary>
    /// Removes every block of level lv, then saves a snapshot so undo can bring them back.
    /// </summary>
    public void DeleteBlock(int lv)
    {
        for (int y = 0; y <= 3; y++)
        {
            for (int x = 0; x <= 3; x++)
            {
                if (tiles[y, x].block != null)
                {
                    if (tiles[y, x].block.level == lv)
                    {
                        // DestroyBlock reads the tile's block reference, so it has to run before
                        // Detach clears it.
                        tiles[y, x].DestroyBlock();
                        tiles[y, x].Detach();

                    }
                }
            }
        }
        SaveState();
    }

    /// <summary>
    /// Appends the current board and rewrites the whole history to the file. The file holds 4 bytes
    /// for the count plus 64 bytes per snapshot, so it grows with every saved move.
    /// </summary>
    public void SaveState()
    {
        int[,] states = new int[4, 4];
        for (int y = 0; y <= 3; y++)
        {
            for (int x = 0; x <= 3; x++)
            {
                states[y, x] = -999999;
                if (tiles[y, x].block != null)
                {
                    states[y, x] = tiles[y, x].block.level;
                }
            }
        }
        stateTable.Add(states);

        // File.Create truncates any existing file, so the file always holds exactly the in-memory
        // history.
        FileStream file = File.Create(Application.persistentDataPath + "/savedGame.gd");
        WriteStates(file, stateTable);
        file.Close();

        SliderBarProgress.Instance.FindBiggestLevelInsideStateTable(tiles);
    }

    /// <summary>
    /// Undo: clears the board, rebuilds it from the second-to-last snapshot, then drops the last
    /// one. It needs at least two snapshots.
    /// </summary>
    public void ReturnState()
    {
        for (int y = 0; y <= 3; y++)
        {
            for (int x = 0; x <= 3; x++)
            {
                if (tiles[y, x].block != null)
                {
                    tiles[y, x].DestroyBlock();
                    tiles[y, x].Detach();
                }
            }
        }

        for (int y = 0; y <= 3; y++)
        {
            for (int x = 0; x <= 3; x++)
            {
                if (stateTable[stateTable.Count - 2][y, x] > -100)
                {
                    var obj = PoolingMaster.Instance.Spawn(block);
                    obj.transform.position = blockPos(y, x);
                    obj.GetComponent<SpriteRenderer>().sprite = AgesSetting.Instance.Ages[GamePlayerPref.Age].Level[stateTable[stateTable.Count - 2][y, x]];
                    obj.GetComponent<Block>().level = stateTable[stateTable.Count - 2][y, x];
                    obj.GetComponent<SpriteRenderer>().sortingOrder = tiles[y, x].GetComponent<SpriteRenderer>().sortingOrder + 20;

                    obj.transform.position = new Vector2(tiles[y, x].transform.position.x, tiles[y, x].transform.position.y + yBlock);

                    tiles[y, x].Attach(obj.GetComponent<Block>());
                }

            }
        }
        // After removal the restored board is again the last entry, which keeps the history
        // consistent for the next undo.
        stateTable.Remove(stateTable[stateTable.Count - 1]);
        FileStream file = File.Create(Application.persistentDataPath + "/savedGame.gd");
        WriteStates(file, stateTable);
        file.Close();
    }

    /// <summary>
    /// Writes an Int32 count, then 16 Int32 levels per snapshot in row order [0,0], [0,1] … [3,3];
    /// ReadStates reads back the same layout.
    /// </summary>
    private static void WriteStates(Stream stream, List<int[,]> states)
    {
        BinaryWriter writer = new BinaryWriter(stream);
        writer.Write(states.Count);
        foreach (int[,] state in states)
        {
            for (int y = 0; y <= 3; y++)
            {
                for (int x = 0; x <= 3; x++)
                {
                    writer.Write(state[y, x]);
                }
            }
        }
        writer.Flush();
    }

    private static List<int[,]> ReadStates(Stream stream)
    {
        BinaryReader reader = new BinaryReader(stream);
        List<int[,]> states = new List<int[,]>();
        int count = reader.ReadInt32();
        for (int i = 0; i < count; i++)
        {
            int[,] state = new int[4, 4];
            for (int y = 0; y <= 3; y++)
            {
                for (int x = 0; x <= 3; x++)
                {
                    state[y, x] = reader.ReadInt32();
                }
            }
            states.Add(state);
        }
        return states;
    }

    /// <summary>
    /// Returns 0 for an empty board, the same as for a board holding only level-0 blocks.
    /// </summary>
    public int FindMaxLevel()
    {
        int max = 0;
        for (int y = 0; y <= 3; y++)
        {
            for (int x = 0; x <= 3; x++)
            {
                if (tiles[y, x].block != null)
                {
                    if (max < tiles[y, x].block.level)
                    {
                        max = tiles[y, x].block.level;
                    }
                }
            }
        }
        return max;
    }

    public void ShowLevelCanUpgrade()
    {
        // Tiles that are empty or hold a max-level block are greyed along with their blocks. Every
        // lower block gets its magic flag instead. isGo stays false until HideLevelCanUpgrade sets
        // it back.
        int maxLev = FindMaxLevel();

        DataManager.Instance.isGo = false;
        for (int y = 0; y <= 3; y++)
        {
            for (int x = 0; x <= 3; x++)

            {
                if (tiles[y, x].block == null)
                {
                    tiles[y, x].GetComponent<SpriteRenderer>().color = colorTile;
                }
                else
                {
                    if (tiles[y, x].block.level == maxLev)
                    {
                        tiles[y, x].GetComponent<SpriteRenderer>().color = colorTile;
                        tiles[y, x].block.GetComponent<SpriteRenderer>().color = colorTile;
                    }
                    else
                    {
                        // active shinning lên nếu để khi đổi sẽ bị lỗi
                        tiles[y, x].block.checkMagicSkill = true;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Undoes ShowLevelCanUpgrade: it sets all tile and block colours back to white, clears the
    /// magic flags and sets isGo true again.
    /// </summary>
    public void HideLevelCanUpgrade()
    {
        DataManager.Instance.isGo = true;
        for (int y = 0; y <= 3; y++)
        {
            for (int x = 0; x <= 3; x++)

            {
                if (tiles[y, x].block == null)
                {
                    tiles[y, x].GetComponent<SpriteRenderer>().color = new Color32(255, 255, 255, 255);
                }
                else
                {
                    tiles[y, x].block.checkMagicSkill = false;
                    tiles[y, x].GetComponent<SpriteRenderer>().color = new Color32(255, 255, 255, 255);
                    tiles[y, x].block.GetComponent<SpriteRenderer>().color = new Color32(255, 255, 255, 255);
                }
            }
        }
    }

    /// <summary>
    /// The first argument moves along the horizontal axis in 1.2 steps, and the second chooses a
    /// row height from gridY. The current xTable and yTable offsets are added to both.
    /// </summary>
    public Vector2 blockPos(int x, int y)
    {

        return new Vector2(1.2f * x + 0.95f + xTable, gridY[y] + yTable + yBlock);
    }

    private void AddScore()
    {
        GamePlayerPref.Score += score;
        score = 0;
    }

    /// <summary>
    /// Needs at least one empty cell: the loop keeps picking random cells until it finds one. The
    /// block's points go into the pending score.
    /// </summary>
    public void SpawnBlock(int lv)
    {
        score += scoreLevel[lv];
        spawnWaiting = false;
        bool searchingEmptyCell = true;
        int blockX = 0;
        int blockY = 0;
        while (searchingEmptyCell)
        {
            blockX = UnityEngine.Random.Range(0, 4);
            blockY = UnityEngine.Random.Range(0, 4);
            if (tiles[blockX, blockY].block == null)
            {
                searchingEmptyCell = false;
            }
        }
        var obj = PoolingMaster.Instance.Spawn(block);
        obj.transform.position = blockPos(blockX, blockY);
        obj.GetComponent<SpriteRenderer>().sprite = AgesSetting.Instance.Ages[GamePlayerPref.Age].Level[lv];
        obj.GetComponent<Block>().level = lv;
        // Adds 20 to the tile's order (1 to 16), so every block draws above every tile.
        obj.GetComponent<SpriteRenderer>().sortingOrder = tiles[blockX, blockY].GetComponent<SpriteRenderer>().sortingOrder + 20;

        obj.transform.position = new Vector2(tiles[blockX, blockY].transform.position.x, tiles[blockX, blockY].transform.position.y + yBlock);

        tiles[blockX, blockY].Attach(obj.GetComponent<Block>());
    }

    /// <summary>
    /// The direction is applied to (first index, second index): UP adds 1 to the second, DOWN
    /// subtracts 1 from it, LEFT subtracts 1 from the first and RIGHT adds 1 to it. The cells
    /// nearest the edge being moved toward are processed first, so blocks ahead settle before
    /// blocks behind them move.
    /// </summary>
    public void MoveBlock(int dir)
    {
        StartCoroutine(SaveStateIfMoved());
        if (dir == SwipeDirection.UP)
        {
            moveDirection = Vector2.up;
            for (int y1 = 0; y1 <= 3; y1++)
            {
                for (int x1 = 3; x1 >= 0; x1--)
                {
                    MovingBlock(y1, x1);
                }
            }
        }
        else if (dir == SwipeDirection.DOWN)
        {
            moveDirection = -Vector2.up;
            for (int y1 = 0; y1 <= 3; y1++)
            {
                for (int x1 = 0; x1 <= 3; x1++)
                {
                    MovingBlock(y1, x1);
                }
            }
        }
        else if (dir == SwipeDirection.LEFT)
        {
            moveDirection = -Vector2.right;
            for (int y1 = 0; y1 <= 3; y1++)
            {
                for (int x1 = 0; x1 <= 3; x1++)
                {
                    MovingBlock(y1, x1);
                }
            }
        }
        else if (dir == SwipeDirection.RIGHT)
        {
            moveDirection = Vector2.right;
            for (int y1 = 3; y1 >= 0; y1--)
            {
                for (int x1 = 0; x1 <= 3; x1++)
                {
                    MovingBlock(y1, x1);
                }
            }
        }
    }


    /// <summary>
    /// Steps the block one cell at a time until the next cell is off the board or occupied. vec
    /// ends as the last free cell, or the start if the very next cell is blocked.
    /// </summary>
    private void MovingBlock(int x, int y)
    {
        if (tiles[x, y].block != null)
        {
            tiles[x, y].block.combined = false;
            var block = tiles[x, y].block;
            Vector2 vec;
            Vector2 currentVec = new Vector2(x, y);
            int Xround, Yround;
            do
            {

                vec = currentVec;
                currentVec = new Vector2(vec.x + moveDirection.x, vec.y + moveDirection.y);
                Xround = Mathf.RoundToInt(currentVec.x);
                Yround = Mathf.RoundToInt(currentVec.y);
            }
            while (isInArea(currentVec) && tiles[Xround, Yround].block == null);

            int XRoundVec = Mathf.RoundToInt(vec.x);
            int YRoundVec = Mathf.RoundToInt(vec.y);

            // Merges only with a neighbour of the same level that has not already merged in this
            // swipe. Three level-0 blocks in a line give one merge: the second block merges into
            // the first and marks it combined, and the third then slides next to it.
            if (isInArea(currentVec) && !tiles[Xround, Yround].block.combined && tiles[Xround, Yround].block.level == tiles[x, y].block.level)
            {
                moved = false; // dừng hoạt động
                tiles[x, y].Detach();
                tiles[Xround, Yround].block.combined = true;
                block.Combine(Xround, Yround);

                numberBlockMoved += 1;
            }
            else
            {
                moved = false;
                // Slides when the last free cell differs from the start; the tile references move
                // before the animation starts.
                if (x != XRoundVec || y != YRoundVec)
                {
                    tiles[x, y].Detach();
                    tiles[XRoundVec, YRoundVec].Attach(block);
                    block.Moving(XRoundVec, YRoundVec);

                    numberBlockMoved += 1;
                }
                else
                {
                    // A block that could neither slide nor merge triggers the full board check.
                    // moved is then set back to true for the next block.
                    CheckGameOver();
                    moved = true;
                }
            }
        }
    }

    /// <summary>
    /// Scans every cell. Any empty cell, or any block with a same-level neighbour, keeps the game
    /// going; otherwise the save file is deleted and GameOver is set.
    /// </summary>
    public void CheckGameOver()
    {
        if (!moved)
        {
            for (int x = 0; x <= 3; x++)
            {
                for (int y = 0; y <= 3; y++)
                {
                    if (tiles[x, y].block == null)
                    {
                        moved = true;
                    }
                    else
                    {
                        for (int dir = 0; dir <= 3; dir++)
                        {
                            Vector2 vec = Vector2.zero;

                            switch (dir)
                            {
                                case 0:
                                    vec = Vector2.up;
                                    break;
                                case 1:
                                    vec = -Vector2.up;
                                    break;
                                case 2:
                                    vec = Vector2.right;
                                    break;
                                case 3:
                                    vec = -Vector2.right;
                                    break;
                            }
                            if (isInArea(vec + new Vector2(x, y)))
                            {
                                if (tiles[x + Mathf.RoundToInt(vec.x), y + Mathf.RoundToInt(vec.y)].block != null)
                                {
                                    if (tiles[x, y].block.level == tiles[x + Mathf.RoundToInt(vec.x), y + Mathf.RoundToInt(vec.y)].block.level)
                                    {
                                        moved = true;
                                    }
                                }
                            }
                        }
                    }
                }
            }
            if (!moved)
            {
                File.Delete(Application.persistentDataPath + "/savedGame.gd");
                GamePlayerPref.GameOver = true;
            }
        }
    }

    /// <summary>
    /// Bounds are inclusive 0 to 3 on both axes, and whole-number vector components compare
    /// exactly.
    /// </summary>
    private bool isInArea(Vector2 vec)
    {
        return (0 <= vec.x && vec.x <= 3 && 0 <= vec.y && vec.y <= 3);
    }

    /// <summary>
    /// Starts a new game on the existing grid: it clears the history, re-skins the tiles for the
    /// current age, removes all blocks and spawns two new ones.
    /// </summary>
    public void ResetTable()
    {
        GamePlayerPref.GameOver = false;
        stateTable.Clear();
        SliderBarProgress.Instance.ChangeLevel(0);

        for (int y = 0; y <= 3; y++)
        {
            for (int x = 0; x <= 3; x++)
            {
                tiles[y, x].GetComponent<SpriteRenderer>().sprite = AgesSetting.Instance.Ages[GamePlayerPref.Age].TileType;

                if (tiles[y, x].block != null)
                {
                    tiles[y, x].DestroyBlock();
                    tiles[y, x].Detach();
                }
            }
        }

        // Random.Range with ints excludes the upper bound, so each level is 0 or 1.
        int lv1 = UnityEngine.Random.Range(0, 2);
        int lv2 = UnityEngine.Random.Range(0, 2);
        SpawnBlock(lv1);
        SpawnBlock(lv2);

        if (GamePlayerPref.Age == GamePlayerPref.AgeBuy && GamePlayerPref.HighestLevelThisAge == 0 && GamePlayerPref.Level == 0)
        {
            SliderBarProgress.Instance.ChangeNotifyUnlockHouse(1);
        }
        // Drops the spawn points so the new game's first snapshot starts with a score of zero.
        score = 0;
        SaveState();
    }
}

/*
 * A singleton that shows the current level against the age's level count, plus the current age's
 * notify count. ChangeLevel stores a level, redraws and, on the age's last level, calls
 * HomeScreen.OnNextAge. FindBiggestLevelInsideStateTable feeds ChangeLevel the highest block level
 * on the board. ListPopup zeroes the notify count and then calls _Reset to redraw.
 */
using UnityEngine;
using UnityEngine.UI;
using garlavio.ui;

public class SliderBarProgress : MonoBehaviour
{
    private static SliderBarProgress _instance;

    public Text LevelText;
    public Text NotifyText;

    public static SliderBarProgress Instance
    {
        get
        {
            return _instance;
        }
    }

    void Awake()
    {
        if (_instance == null)
        {
            _instance = this;
        }
        else
        {
            DestroyImmediate(this);
        }
    }

    public void Start()
    {
        Redraw();
    }

    public void _Reset()
    {
        Redraw();
    }

    public void ChangeLevel(int level)
    {
        GamePlayerPref.Level = level;
        Redraw();
        // The last level index is Length - 1, so with 10 level sprites, reaching level 9 calls
        // OnNextAge.
        if (level == AgesSetting.Instance.Ages[GamePlayerPref.Age].Level.Length - 1)
        {
            HomeScreen.Instance.OnNextAge();
        }
    }

    public void FindBiggestLevelInsideStateTable(Tile[,] tiles)
    {
        int biggest = 0;
        // Only indices 0 to 3 are read, so tiles must be at least 4x4; empty tiles are skipped,
        // and a board with no blocks sets level 0.
        for (int a = 0; a <= 3; a++)
        {
            for (int b = 0; b <= 3; b++)
            {
                if (tiles[a, b].block != null && tiles[a, b].block.level > biggest)
                {
                    biggest = tiles[a, b].block.level;
                }
            }
        }
        ChangeLevel(biggest);
    }

    public void ChangeNotifyUnlockHouse(int n)
    {
        // Only ages 0 to 4 have a counter; for any other age the count is unchanged and Redraw
        // leaves NotifyText as it was.
        switch (GamePlayerPref.Age)
        {
            case 0:
                GamePlayerPref.Notify0 += n;
                break;
            case 1:
                GamePlayerPref.Notify1 += n;
                break;
            case 2:
                GamePlayerPref.Notify2 += n;
                break;
            case 3:
                GamePlayerPref.Notify3 += n;
                break;
            case 4:
                GamePlayerPref.Notify4 += n;
                break;
        }
        Redraw();
    }

    void Redraw()
    {
        // Level is zero-based: Level 2 in an age with 10 level sprites shows "3/10".
        LevelText.text = (GamePlayerPref.Level + 1) + "/" + AgesSetting.Instance.Ages[GamePlayerPref.Age].Level.Length;
        switch (GamePlayerPref.Age)
        {
            case 0:
                NotifyText.text = GamePlayerPref.Notify0.ToString();
                break;
            case 1:
                NotifyText.text = GamePlayerPref.Notify1.ToString();
                break;
            case 2:
                NotifyText.text = GamePlayerPref.Notify2.ToString();
                break;
            case 3:
                NotifyText.text = GamePlayerPref.Notify3.ToString();
                break;
            case 4:
                NotifyText.text = GamePlayerPref.Notify4.ToString();
                break;
        }
    }
}

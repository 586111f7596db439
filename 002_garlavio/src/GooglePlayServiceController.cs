/*
 * Turns player-progress events from GamePlayerPref into Google Play Games achievement unlocks,
 * with Start subscribing to three change events and OnDestroy removing them. A level change is
 * routed by the current Age (0 to 4) to one per-age table that maps specific level values to
 * achievement IDs. Buying an age and reaching age 5 unlock their own fixed IDs. Every unlock
 * reports 100 percent progress through Unity's Social API and ignores the result callback.
 */
using UnityEngine;
using UnityEngine.SocialPlatforms;
using UnityEngine.UI;
using GooglePlayGames;

public class GooglePlayServiceController : MonoBehaviour
{
    void Start()
    {
        GamePlayerPref.OnAgeBuyChanged += GamePlayerPref_OnAgeBuyChanged;
        GamePlayerPref.OnLevelChanged += GamePlayerPref_OnLevelChanged;
        GamePlayerPref.OnAgeChanged += GamePlayerPref_OnAgeChanged;
    }

    void OnDestroy()
    {
        GamePlayerPref.OnAgeBuyChanged -= GamePlayerPref_OnAgeBuyChanged;
        GamePlayerPref.OnLevelChanged -= GamePlayerPref_OnLevelChanged;
        GamePlayerPref.OnAgeChanged -= GamePlayerPref_OnAgeChanged;
    }

    /// <summary>
    /// Only a new value of exactly 5 reports, and oldValue is not consulted, so each time the event
    /// delivers 5 the report is sent again.
    /// </summary>
    void GamePlayerPref_OnAgeChanged(int newValue, int oldValue)
    {
        if (newValue == 5)
        {
            Social.ReportProgress("CgkIhunXhLEGEAIQCA", 100, s => { });
        }
    }

    /// <summary>
    /// Reads GamePlayerPref.Age at the moment the level changes, so the level is judged against the
    /// age active now; ages outside 0 to 4 fall to default and unlock nothing. Example: with Age 1
    /// and a new level of 9, the classic table runs and reports its level-9 ID.
    /// </summary>
    void GamePlayerPref_OnLevelChanged(int newValue, int oldValue)
    {
        switch (GamePlayerPref.Age)
        {
            case 0:
                UnlockAchievementAgeStone(newValue);
                break;
            case 1:
                UnlockAchievementAgeClassic(newValue);
                break;
            case 2:
                UnlockAchievementAgeMedevial(newValue);
                break;
            case 3:
                UnlockAchievementAgeGlobal(newValue);
                break;
            case 4:
                UnlockAchievementAgeSpace(newValue);
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Only levels 6, 7 and 8 map to an achievement here; any other level does nothing.
    /// </summary>
    private void UnlockAchievementAgeStone(int level)
    {
        switch (level)
        {
            case 6:
                Report("CgkIhunXhLEGEAIQCQ");
                break;
            case 7:
                Report("CgkIhunXhLEGEAIQCg");
                break;
            case 8:
                Report("CgkIhunXhLEGEAIQCw");
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Levels 6 through 10 each unlock one ID; lower or higher levels report nothing.
    /// </summary>
    private void UnlockAchievementAgeClassic(int level)
    {
        switch (level)
        {
            case 6:
                Report("CgkIhunXhLEGEAIQDA");
                break;
            case 7:
                Report("CgkIhunXhLEGEAIQDQ");
                break;
            case 8:
                Report("CgkIhunXhLEGEAIQDg");
                break;
            case 9:
                Report("CgkIhunXhLEGEAIQDw");
                break;
            case 10:
                Report("CgkIhunXhLEGEAIQEA");
                break;
            default:
                break;
        }
    }
    /// <summary>
    /// Covers levels 6 through 12, one achievement per level.
    /// </summary>
    private void UnlockAchievementAgeMedevial(int level)
    {
        switch (level)
        {
            case 6:
                Report("CgkIhunXhLEGEAIQEQ");
                break;
            case 7:
                Report("CgkIhunXhLEGEAIQEg");
                break;
            case 8:
                Report("CgkIhunXhLEGEAIQEw");
                break;
            case 9:
                Report("CgkIhunXhLEGEAIQFA");
                break;
            case 10:
                Report("CgkIhunXhLEGEAIQFQ");
                break;
            case 11:
                Report("CgkIhunXhLEGEAIQFg");
                break;
            case 12:
                Report("CgkIhunXhLEGEAIQFw");
                break;
            default:
                break;
        }
    }
    /// <summary>
    /// Covers levels 6 through 14; with no default arm, unmatched levels simply fall out of the
    /// switch.
    /// </summary>
    private void UnlockAchievementAgeGlobal(int level)
    {
        switch (level)
        {
            case 6:
                Report("CgkIhunXhLEGEAIQGA");
                break;
            case 7:
                Report("CgkIhunXhLEGEAIQGQ");
                break;
            case 8:
                Report("CgkIhunXhLEGEAIQGg");
                break;
            case 9:
                Report("CgkIhunXhLEGEAIQGw");
                break;
            case 10:
                Report("CgkIhunXhLEGEAIQHA");
                break;
            case 11:
                Report("CgkIhunXhLEGEAIQHQ");
                break;
            case 12:
                Report("CgkIhunXhLEGEAIQHg");
                break;
            case 13:
                Report("CgkIhunXhLEGEAIQHw");
                break;
            case 14:
                Report("CgkIhunXhLEGEAIQIA");
                break;
        }
    }

    /// <summary>
    /// Lists levels 7 to 10 and 12 to 18; any level without a case reports nothing.
    /// </summary>
    private void UnlockAchievementAgeSpace(int level)
    {
        switch (level)
        {
            case 7:
                Report("CgkIhunXhLEGEAIQIQ");
                break;
            case 8:
                Report("CgkIhunXhLEGEAIQIw");
                break;
            case 9:
                Report("CgkIhunXhLEGEAIQJA");
                break;
            case 10:
                Report("CgkIhunXhLEGEAIQJQ");
                break;
            case 12:
                Report("CgkIhunXhLEGEAIQJg");
                break;
            case 13:
                Report("CgkIhunXhLEGEAIQJw");
                break;
            case 14:
                Report("CgkIhunXhLEGEAIQKA");
                break;
            case 15:
                Report("CgkIhunXhLEGEAIQKQ");
                break;
            case 16:
                Report("CgkIhunXhLEGEAIQKg");
                break;
            case 17:
                Report("CgkIhunXhLEGEAIQKw");
                break;
            case 18:
                Report("CgkIhunXhLEGEAIQLA");
                break;
        }
    }
    /// <summary>
    /// Each purchased-age value from 1 to 4 maps to its own achievement, and 0 or values above 4
    /// report nothing; the check uses only newValue, whatever oldValue was.
    /// </summary>
    void GamePlayerPref_OnAgeBuyChanged(int newValue, int oldValue)
    {

        if (newValue == 1)
        {
            Social.ReportProgress("CgkIhunXhLEGEAIQAQ", 100, s => { });
        }
        else if (newValue == 2)
        {
            Social.ReportProgress("CgkIhunXhLEGEAIQAg", 100, s => { });
        }
        else if (newValue == 3)
        {
            Social.ReportProgress("CgkIhunXhLEGEAIQBg", 100, s => { });
        }
        else if (newValue == 4)
        {
            Social.ReportProgress("CgkIhunXhLEGEAIQBw", 100, s => { });
        }
    }

    /// <summary>
    /// Shared helper for the level tables: progress 100 marks the achievement as fully unlocked,
    /// and the empty lambda discards whether the report succeeded.
    /// </summary>
    private static void Report(string ID)
    {
        Social.ReportProgress(ID, 100, s => { });
    }
}

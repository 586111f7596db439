/*
 * Keeps two labels showing the stored score and high score. Start subscribes to both change
 * events, whose handlers ignore the passed values and reread GamePlayerPref, and then draws both
 * labels once.
 */
using UnityEngine;
using UnityEngine.UI;

public class ScoreController : MonoBehaviour
{
    public Text ScoreText;
    public Text HighScoreText;

    void Start()
    {
        GamePlayerPref.OnScoreChanged += (newValue, oldValue) => _GetAndShowCurrentScore();
        GamePlayerPref.OnHighScoreChanged += (newValue, oldValue) => _GetAndShowHighScore();
        _GetAndShowCurrentScore();
        _GetAndShowHighScore();
    }

    public void _GetAndShowCurrentScore()
    {
        ScoreText.text = GamePlayerPref.Score.ToString();
    }

    public void _GetAndShowHighScore()
    {
        HighScoreText.text = GamePlayerPref.HighScore.ToString();
    }
}

/*
 * Reads a whole number from a UI Text and either reports it to the Social leaderboard, refreshes
 * the ScoreController display, or stores it as GamePlayerPref.HighScore.
 */
using UnityEngine;
using UnityEngine.UI;

public class TestPostingScore : MonoBehaviour {

	public GameObject ScoreInput;
	public ScoreController SC;

	int score;

	void GetScore()
	{
		string scoreText = ScoreInput.GetComponent<Text> ().text;
		scoreText = scoreText.Trim ();
		// int.Parse throws if the trimmed text is empty or is not an integer.
		score = int.Parse (scoreText);
	}
	public void PostScore()
	{
		GetScore ();
		Social.ReportScore (
			score,
			"LEADERBOARD_ID_PLACEHOLDER",
			(bool Success) => { });
	}

	public void _UpdateScore()
	{
		GetScore ();
		SC._GetAndShowCurrentScore ();
		SC._GetAndShowHighScore ();
	}
	public void _UpScoreToCloud()
	{
		GetScore ();
		GamePlayerPref.HighScore = score;
	}
}

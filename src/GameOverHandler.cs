/*
 * Fills the game-over popup's title and score labels for free form or level mode. In free form a
 * best score is also put in MainGame's bestScore and saved to PlayerPrefs at once, so it lasts
 * past a restart.
 */
using UnityEngine;
using UnityEngine.UI;

public class GameOverHandler : MonoBehaviour {

    public Text lblTitle;
    public Text lblScore;

    /// <summary>
    /// A new best score is stored here; FreeFormGameController only compares.
    /// </summary>
    public void SetGameoOverPopupFreeForm(int score, bool isBestScore) {
        lblTitle.text = isBestScore ? "New best score" : "Game over";
        lblScore.text = score.ToString();
        if (isBestScore)
        {
            MainGame.Instance.bestScore = score;
            PlayerPrefs.SetInt(Constants.PLAYER_BEST_SCORE, score);
            PlayerPrefs.Save();
        }
    }

    public void SetGameOverPopup(bool isLevelCompleted, int level) {
        lblTitle.text = isLevelCompleted ? "Level completed" : "Level failed";
        lblScore.text = "Level " + level;
    }
}

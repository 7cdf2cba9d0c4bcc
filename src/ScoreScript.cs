/*
 * Keeps the running score shown during play. On a loss it shows the lose panel with the final and
 * best scores and saves the data.
 */
using UnityEngine;
using UnityEngine.UI;

public class ScoreScript : MonoBehaviour
{
    [SerializeField] private GameObject scrollImage;
    [SerializeField] private GameObject losePanel;
    [SerializeField] private GameObject gamePanel;
    [SerializeField] private Text scoreText;

    // How many points you have obtained
    public int totalScore;

    // Lose Panel Variables
    [SerializeField] private Text _scoreText;
    [SerializeField] private Text highScoreText;
    private int highScore;

    // Functions
    public void DisplayScore(int addScore)
    {
        // Adds to the running total, so a negative value lowers it.
        totalScore += addScore;
        scoreText.text = totalScore.ToString();
    }

    // Lose Scene
    public void LoseScene()
    {
        Cursor.visible = true;
        AudioManager.controller.ChangeMusic(0);
        gamePanel.SetActive(false);
        scrollImage.SetActive(true);
        losePanel.SetActive(true);
        highScore = DataSaving.controller.gameData.highScore;
        // A tie also counts as a new best, and the data is saved on either branch.
        if (totalScore >= highScore)
        {
            DataSaving.controller.gameData.highScore = totalScore;
            highScoreText.text = totalScore.ToString("###");
        }
        else
        {
            highScoreText.text = highScore.ToString("###");
        }
        _scoreText.text = totalScore.ToString("###");
        DataSaving.controller.SaveData();
    }
}

using UnityEngine;
using Xunit;

public class HealthTests
{
    [Fact]
    public void AHitHidesAnIconAndEndsAPickupAttackAndTheLastOneShowsScoreAndHighScore()
    {
        GameObject ship = Play.Fight();
        PlayerController player = ship.GetComponent<PlayerController>();
        Remake_PlayerAttackController attack = ship.GetComponent<Remake_PlayerAttackController>();
        attack.RapidFire();
        player.TakeHealth(1);
        Assert.Equal(2, Play.Icons);
        Assert.Equal(0.5f, attack.fireRate);

        Play.Get<ScoreScript>("ScriptHolder").DisplayScore(1500);
        player.TakeHealth(1);
        player.TakeHealth(1);
        Assert.Equal(0, Time.timeScale);
        Assert.True(Play.Find("LosePanel").activeSelf);
        Assert.False(Play.Find("GamePanel").activeSelf);
        Assert.Equal("1500", Play.Get<UnityEngine.UI.Text>("LoseScoreText").text);
        Assert.Equal("1500", Play.Get<UnityEngine.UI.Text>("HighScoreText").text);
        Assert.Contains("\"highScore\":1500", Play.SavedFile);
        Assert.Equal("MenuMusic", Play.Music);
    }

    [Fact]
    public void LoseSceneKeepsAHigherHighScoreAndTakesATie()
    {
        foreach ((int high, int score, string shown) in new[] { (5000, 1500, "5000"), (1500, 1500, "1500") })
        {
            Play.Fight();
            Play.Data.highScore = high;
            ScoreScript scoreScript = Play.Get<ScoreScript>("ScriptHolder");
            scoreScript.DisplayScore(score);
            scoreScript.LoseScene();
            Assert.Equal(shown, Play.Get<UnityEngine.UI.Text>("HighScoreText").text);
            Assert.Equal("1500", Play.Get<UnityEngine.UI.Text>("LoseScoreText").text);
            Assert.Contains("\"highScore\":" + high, Play.SavedFile);
        }
    }

    [Fact]
    public void AddHealthLightsTheNextIconButNothingPastFullHealth()
    {
        PlayerController player = Play.Fight().GetComponent<PlayerController>();
        player.AddHealth(1);
        Assert.Equal(3, Play.Icons);
        player.TakeHealth(1);
        player.AddHealth(1);
        Assert.Equal(3, Play.Icons);
        player.TakeHealth(1);
        Assert.Equal(2, Play.Icons);
    }
}

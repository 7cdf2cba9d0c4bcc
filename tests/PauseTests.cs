using UnityEngine;
using Xunit;

public class PauseTests
{
    static void Escape()
    {
        Input.Press(KeyCode.Escape);
        Play.Wait(Engine.FrameTime);
    }

    [Fact]
    public void EscapePausesAndResumesWithTheGameOrBossMusic()
    {
        Play.Fight();
        Escape();
        Assert.True(Play.Find("PausePanel").activeSelf && Play.Find("ScrollImage").activeSelf && Cursor.visible);
        Assert.False(Play.Find("GamePanel").activeSelf);
        Assert.Equal("MenuMusic", Play.Music);
        Assert.Equal(0, Time.timeScale);

        Escape();
        Assert.False(Play.Find("PausePanel").activeSelf || Cursor.visible);
        Assert.True(Play.Find("GamePanel").activeSelf);
        Assert.Equal("GameMusic", Play.Music);
        Assert.Equal(1, Time.timeScale);

        Play.Get<EnemySpawner>("ScriptHolder").bossSpawned = true;
        Escape();
        Escape();
        Assert.Equal("BossMusic", Play.Music);
    }

    [Fact]
    public void EscapeDoesNothingInTheMenuOrDuringShipSelect()
    {
        Play.Load("MenuScene");
        Escape();
        Assert.True(Play.Find("MainPanel").activeSelf);
        Assert.Equal(1, Time.timeScale);

        Play.Load("GameScene");
        Escape();
        Assert.True(Play.Find("PlayerSelectPanel").activeSelf);
        Assert.False(Play.Find("PausePanel").activeSelf);
        Assert.Equal("MenuMusic", Play.Music);
    }
}

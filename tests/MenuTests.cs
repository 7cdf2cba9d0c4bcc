using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class MenuTests
{
    [Fact]
    public void MusicAndAmbiencePlayFromTheStartCuesComeWhenDueAndTheMusicClipSwaps()
    {
        Play.Load("MenuScene");
        Sound[] sounds = AudioManager.controller.soundArray;
        Assert.True(sounds[0].source.isPlaying && sounds[1].source.isPlaying);
        Assert.Equal("MenuMusic", Play.Music);
        Assert.False(sounds[2].source.isPlaying || sounds[3].source.isPlaying);

        Play.Wait(15.1f);
        Assert.True(sounds[2].source.isPlaying && sounds[3].source.isPlaying);

        AudioManager.controller.ChangeMusic(2);
        AudioManager.controller.Play("NoSuchSound");
        Assert.Equal("BossMusic", Play.Music);
        Assert.True(sounds[1].source.isPlaying);
    }

    [Fact]
    public void ChangePanelShowsOnlyThatPanelChangeSceneLoadsTheGameAndExitGameEndsTheLoop()
    {
        Play.Load("MenuScene");
        Play.Send("MenuController", "ChangePanel", 2);
        Assert.False(Play.Find("MainPanel").activeSelf || Play.Find("OptionsPanel").activeSelf);
        Assert.True(Play.Find("CreditsPanel").activeSelf);

        Play.Send("MenuController", "ChangeScene", "GameScene");
        Assert.Equal("GameScene", SceneManager.GetActiveScene().name);
        Assert.True(Play.Find("PlayerSelectPanel").activeInHierarchy);

        Play.Send("ScriptHolder", "ExitGame");
        Assert.True(Engine.quit);
    }

    [Fact]
    public void SavedVolumesReachSlidersAndMixersAndChangedOnesAreSaved()
    {
        Play.Load("MenuScene");
        Play.Data.sfxVolume = -15;
        DataSaving.controller.SaveData();
        Engine.Reset();
        SceneManager.LoadScene("MenuScene");
        Play.Wait(Engine.FrameTime);
        MenuController menu = Play.Get<MenuController>("MenuController");
        Assert.Equal(-15, Play.Get<Slider>("SfxSlider").value);
        Play.Field<AudioMixer>(menu, "sfxMixer").GetFloat("SFxVolume", out float sfx);
        Assert.Equal(-15, sfx);

        Play.Get<Slider>("AmbientSlider").value = -30;
        Play.Send("MenuController", "ChangeAmbientVolume");
        Play.Get<Slider>("MusicSlider").value = -20;
        Play.Send("MenuController", "ChangeMusicVolume");
        Play.Field<AudioMixer>(menu, "musicMixer").GetFloat("MusicVolume", out float music);
        Assert.Equal(-20, music);
        Play.Send("MenuController", "SaveInformation");
        Assert.Contains("\"ambientVolume\":-30", Play.SavedFile);
        Assert.Contains("\"musicVolume\":-20", Play.SavedFile);
    }

    [Fact]
    public void TheCreditsArrowTurnsAtEachEndOnly()
    {
        Play.Load("MenuScene");
        Play.Send("MenuController", "ChangePanel", 2);
        Transform arrow = Play.Find("Arrow").transform;
        Play.Send("CreditScroll", "OnValueChange", new Vector2(0, 0));
        Assert.Equal(new Vector3(0, 1, 0), arrow.rotation * new Vector3(1, 0, 0));
        Play.Send("CreditScroll", "OnValueChange", new Vector2(0, 0.5f));
        Assert.Equal(new Vector3(0, 1, 0), arrow.rotation * new Vector3(1, 0, 0));
        Play.Send("CreditScroll", "OnValueChange", new Vector2(0, 1));
        Assert.Equal(new Vector3(0, -1, 0), arrow.rotation * new Vector3(1, 0, 0));
    }

    [Fact]
    public void TheBackgroundOffsetFollowsScrollSpeedTimesTime()
    {
        Play.Load("MenuScene");
        Play.Wait(2);
        Assert.Equal(new Vector2(Time.time * 0.5f, Time.time * 0.5f), Play.Get<Renderer>("Background").material.mainTextureOffset);
    }

    [Fact]
    public void SevenAndEightTogetherUnlockEveryTypeAndSave()
    {
        Play.Load("MenuScene");
        Input.Press(KeyCode.Alpha7);
        Play.Wait(Engine.FrameTime);
        Assert.Equal(new[] { 1 }, Play.Data.playerTypeObtainedID);

        Input.Press(KeyCode.Alpha7, KeyCode.Alpha8);
        Play.Wait(Engine.FrameTime);
        Assert.Equal(new[] { 1, 2, 3, 4, 5, 6 }, Play.Data.playerTypeObtainedID);
        Assert.Empty(Play.Data.playerTypeUnobtainedID);
        Assert.Contains("\"playerTypeObtainedID\":[1,2,3,4,5,6]", Play.SavedFile);
    }
}

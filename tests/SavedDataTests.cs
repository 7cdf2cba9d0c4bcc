/*
 * Round-trips game data through the save file: the test sets a score and an obtained type, saves,
 * then resets the engine and reloads the menu scene to read them back. It then overwrites the file
 * with text that cannot be parsed and checks that the defaults return. Tests run one at a time
 * across the assembly because they share a static engine and one save file.
 */
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class SavedDataTests
{
    /// <summary>
    /// Resets the engine and loads the menu scene again, so gameData is read from what the file
    /// holds now.
    /// </summary>
    static GameData Reload()
    {
        Engine.Reset();
        SceneManager.LoadScene("MenuScene");
        return DataSaving.controller.gameData;
    }

    [Fact]
    public void SaveDataWritesTheFileAwakeReadsItAndAMissingOrUnreadableFileKeepsTheInspectorValues()
    {
        Play.Load("MenuScene");
        Assert.Equal(new[] { 2, 3, 4, 5, 6 }, Play.Data.playerTypeUnobtainedID);
        Play.Data.highScore = 1234;
        Play.Data.playerTypeObtainedID.Add(3);
        DataSaving.controller.SaveData();
        Assert.Contains("1234", Play.SavedFile);

        GameData loaded = Reload();
        Assert.Equal(1234, loaded.highScore);
        Assert.Equal(new[] { 1, 3 }, loaded.playerTypeObtainedID);

        File.WriteAllText(Path.Combine(Application.persistentDataPath, "playerInfo.dat"), "not json");
        loaded = Reload();
        Assert.Equal(0, loaded.highScore);
        Assert.Equal(new[] { 1 }, loaded.playerTypeObtainedID);
    }
}

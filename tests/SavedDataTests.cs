using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class SavedDataTests
{
    static DataSaving Load(GameData inspector)
    {
        DataSaving saving = null;
        SceneManager.Register("SaveTest", () =>
        {
            saving = new GameObject("DataSaving").AddComponent<DataSaving>();
            saving.gameData = inspector;
        });
        SceneManager.LoadScene("SaveTest");
        return saving;
    }

    [Fact]
    public void SaveDataWritesTheFileAwakeReadsItAndAnUnreadableFileKeepsTheInspectorValues()
    {
        Engine.Reset();
        Application.persistentDataPath = Directory.CreateTempSubdirectory().FullName;
        string file = Path.Combine(Application.persistentDataPath, "playerInfo.dat");

        DataSaving first = Load(new GameData { highScore = 7 });
        Assert.Equal(7, first.gameData.highScore);
        first.gameData.highScore = 1234;
        first.gameData.playerTypeObtainedID.Add(3);
        first.SaveData();
        Assert.Contains("1234", File.ReadAllText(file));

        Engine.Reset();
        DataSaving second = Load(new GameData());
        Assert.Equal(1234, second.gameData.highScore);
        Assert.Equal(new[] { 3 }, second.gameData.playerTypeObtainedID);

        File.WriteAllText(file, "not json");
        Engine.Reset();
        Assert.Equal(5, Load(new GameData { highScore = 5 }).gameData.highScore);
    }
}

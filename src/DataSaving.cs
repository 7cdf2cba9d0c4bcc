/*
 * Keeps the player's GameData in one persistent DataSaving object and stores it as JSON in the
 * platform's persistent data folder. Awake loads the file, and SaveData rewrites the whole file
 * from the current gameData.
 */
using UnityEngine;

using System.IO;

public class DataSaving : MonoBehaviour
{
    //Static
    public static DataSaving controller;
    //Public
    public GameData gameData;

    void Awake()
    {
        //Set up static access
        if (controller == null)
        {
            DontDestroyOnLoad(gameObject);
            controller = this;
        }
        else if (controller != this)
        {
            Destroy(gameObject);
        }

        // Every instance loads in Awake, including one already marked for destruction.
        LoadData();
    }

    public void SaveData()
    {
        string tempJson = JsonUtility.ToJson(gameData);
        // The whole file is overwritten each time; nothing is appended or merged.
        File.WriteAllText(Application.persistentDataPath + "/playerInfo.dat", tempJson);

        Debug.Log("Data Saved");
    }

    public void LoadData()
    {
        //Get path of file in local storage -> Check if it exists -> Load
        if (File.Exists(Application.persistentDataPath + "/playerInfo.dat"))
        {
            // If the file is missing or won't parse, gameData keeps the value it already had.
            string tempJson = File.ReadAllText(Application.persistentDataPath + "/playerInfo.dat");

            try
            {
                gameData = JsonUtility.FromJson<GameData>(tempJson);

                Debug.Log("File Loaded");
            }
            catch (System.ArgumentException)
            {
                Debug.Log("File could not be read");
            }
        }
        else
        {
            Debug.Log("File not found");
        }
    }
}

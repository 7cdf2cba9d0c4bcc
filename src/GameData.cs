/*
 * Holds the data DataSaving writes as JSON: high score, owned and unowned player type IDs and
 * three volume levels.
 */
using System.Collections.Generic;
using UnityEngine;

//Always serilize to save whole class
[System.Serializable]
public class GameData
{
    public int highScore;

    public List<int> playerTypeObtainedID = new List<int>();
    /// <summary>
    /// CrowBoss pickups only spawn while this list holds at least one ID.
    /// </summary>
    public List<int> playerTypeUnobtainedID = new List<int>();

    public float ambientVolume;
    public float sfxVolume;
    public float musicVolume;
}

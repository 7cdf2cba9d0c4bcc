using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Pick-up that unlocks a random ship type the player does not have yet, and saves it to the save
/// data when touched.
/// </summary>
public class SummonPlayerType : MonoBehaviour
{
    private int obtainedPlayerTypID;
    [SerializeField] private SpriteRenderer fakeLight;
    [SerializeField] private List<Color> playerColoursArray = new List<Color>();
    [SerializeField] private List<int> playerTypeList = new List<int>();

    // Gets the list of Player Types the User does not have yet
    private void OnEnable()
    {
        // A copy, so the chosen ID leaves the save data only when the pick-up is collected.
        playerTypeList = new List<int>(DataSaving.controller.gameData.playerTypeUnobtainedID);
        obtainedPlayerTypID = 0;
        if (playerTypeList.Count != 0) 
        {
            GetRandomPlayerType();
            StartCoroutine(DisableObject());
        }
        else // if the user has all the types already then dont spawn
        {
            gameObject.SetActive(false);
        }
    }

    // Moves toward the Player
    private void Update()
    {
        transform.Translate(0, 0, -1 * Time.deltaTime);
    }

    // Chooses a Random Player Type ID where the chance is 40%
    private void GetRandomPlayerType()
    {
        // Keeps going through the list with a 40% chance per entry until one is chosen; the list
        // is known not to be empty at this point.
        while(obtainedPlayerTypID == 0)
        {
            for (int i = 0; i < playerTypeList.Count; i++)
            {
                if (Random.value * 100 < 40)
                {
                    obtainedPlayerTypID = playerTypeList[i];
                    // The colour list holds every Player Type, ID 1 in the first slot
                    fakeLight.color = playerColoursArray[obtainedPlayerTypID - 1];
                    playerTypeList.Remove(playerTypeList[i]);
                    break;
                }
            }
        }
    }

    // Pick Up the Object and saves it
    private void OnTriggerEnter(Collider other)
    {
        if (other.tag == "Player")
        {
            DataSaving.controller.gameData.playerTypeObtainedID.Add(obtainedPlayerTypID);
            // Writes the copy back, which lacks the chosen ID.
            DataSaving.controller.gameData.playerTypeUnobtainedID = playerTypeList;
            gameObject.SetActive(false);
        }
    }

    // Disables the Object after 10 seconds
    private IEnumerator DisableObject()
    {
        yield return new WaitForSeconds(10); 
        gameObject.SetActive(false);
    }
}

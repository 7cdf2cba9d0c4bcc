/*
 * Drops one special attack pick-up, for a ship type the player owns, after a random wait of 60 to
 * 89 whole seconds each time.
 */
using System.Collections;
using UnityEngine;

public class SpecialAttackSpawner : MonoBehaviour
{
    // This script decides how and when to spawn the attacks

    [SerializeField] private ObjectPooling objectPooling;
    [SerializeField] private GameObject[] specialAttackArray;
    [SerializeField] private int[] obtainedID; // Collects all the IDs the User has obtained
    [SerializeField] private float dropChance = 30;
    // -----------------------------------
    private void Start()
    {
        // Starting the timer before obtainedID is filled works because the first drop waits at
        // least 60 s.
        StartCoroutine(SpecialAttacks());
        obtainedID = DataSaving.controller.gameData.playerTypeObtainedID.ToArray();
    }

    private IEnumerator SpecialAttacks()
    {
        yield return new WaitForSeconds(Random.Range(60,90));
        SpawnSpecialAttack();
        StartCoroutine(SpecialAttacks());
    }

    private void SpawnSpecialAttack()
    {
        // IDs are tried in saved order with a 30% chance each, and the first success ends the loop
        // even if the pool returned nothing. With two IDs, the first drops 30% of the time, the
        // second 21% and neither 49%. ID n uses specialAttackArray[n - 1].
        for (int i = 0; i < obtainedID.Length; i++)
        {
            if(Random.value * 100 < dropChance)
            {
                GameObject obj = objectPooling.GetPoolObject(specialAttackArray[obtainedID[i] - 1]);
                if (obj != null)
                {
                    obj.transform.position = new Vector3(Random.Range(-5.5f, 5.5f), 0, 13);
                    obj.SetActive(true);
                }

                break;
            }
        }
    }
}

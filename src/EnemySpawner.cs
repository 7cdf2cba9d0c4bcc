using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class EnemySpawner : MonoBehaviour
{
    [SerializeField]
    private ObjectPooling objectPooling;
    public Boundary boundary;
    [SerializeField]
    private ScoreScript scoreScript; // Used to find the current score of the player.
    
    // Boss Variables:
    private int bossMileStone; // When the bossMilestone is reached a boss is spawned.
    [Header("Boss")]
    public bool bossSpawned; // Checks to see if a boss has spawned.
    public string bossType; // The type of boss that has spawned.    
    [HideInInspector]
    public bool calledForBoss;
    private string[] bossTypeArray = { "CrowBoss_Type01", "CrowBoss_Type02"}; // An array of boss that can spawn, a random one is picked each time a boss spawns.

    // Cat Variables: 
    [Header("Cat")]
    [SerializeField]
    private GameObject[] catTypeArray; // An array of cat prefabs that can spawn.
    [Range(0.5f, 5)]
    [SerializeField]
    private float cat_spawnRate = 1.5f; // The rate of spawn for the cat enemies. How many seconds between spawns. 

    // Crow Variables:
    [SerializeField]
    private List<Enemies> enemyList = new List<Enemies>(); // A list of crow enemies to spawn.
    [Header("Crow")]
    public int currentlySpawned; // How many enemies have currently spawned.
    private int maxSpawn; // The maximum amount of enemy that can spawn at any given time. 
    /// <summary>
    /// The score threshold for the next difficulty step. Exact values are matched in SpawnChance.
    /// </summary>
    private int mileStone = 5000; // The score milestone, raises the spawn chance for the crow enemies.
    private bool waitForWave;

    private GameObject[] spawnedCatArray;
    private GameObject[] enemyArray;

    [System.Serializable] public class Enemies
    {
        public GameObject enemyType;
        public float spawnChance;
    }

    [System.Serializable] public class Boundary
    {
        public float xMin, xMax, zMin, zMax;
    }
    

    private void Start()
    {
        InvokeRepeating("SpawnEnemies", 5.0f, 5.0f); // After 5 seconds spawn the crow enemy type, repeat every five second.
        StartCoroutine(SpawnCats()); // Start the cat enemy spawning.
    }


    private void Update()
    {
        EnemySpawnController();
        SpawnChance();

        // These arrays are refreshed after deleteEnemies runs, so deletion always works on last
        // frame's list.
        enemyArray = GameObject.FindGameObjectsWithTag("Enemy");
        spawnedCatArray = GameObject.FindGameObjectsWithTag("EnemyCat");
    }

    // Spawning Controls:

    public void EnemySpawnController()
    {
        // From 40000, reaching the milestone adds 10000 and holds new crow waves until the screen
        // clears. For example, 40000 becomes 50000, then 60000 and 70000.
        if(mileStone >= 40000 && scoreScript.totalScore >= mileStone)
        {
            mileStone += 10000;
            waitForWave = true;
        }

        // Advances one 2500 step per frame, so a large score jump catches up over several frames.
        if(scoreScript.totalScore >= mileStone)
        {
            mileStone += 2500;
        }

        // bossMileStone starts at 0, so after 30000 it steps 0 → 20000 → 40000 across frames. Each
        // step gives a 40% boss roll.
        if(mileStone > 30000 && mileStone >= bossMileStone)
        {
            bossMileStone += 20000;

            // calledForBoss makes sure only one boss is ever requested.
            if(calledForBoss == false && (Random.value * 100) < 40)
            {
                calledForBoss = true;
                RandomBoss();
            }
        }

        deleteEnemies();
    }

    IEnumerator SpawnCats()
    {
        yield return new WaitForSeconds(cat_spawnRate);

        if(bossSpawned == false)
        {
            float randomX = Random.Range(-5, 5);
            // The integer range covers every index of catTypeArray.
            objectPooling.objectToMake = catTypeArray[Random.Range(0, catTypeArray.Length)];
            GameObject currentObject = objectPooling.GetPoolObject();

            if(currentObject != null)
            {
                currentObject.transform.position = new Vector3(randomX, 0, 13);
                currentObject.transform.rotation = Quaternion.Euler(0, 180, 0);
                currentObject.SetActive(true);
            }
            
        }

        // Restarts itself, so each wait picks up the current cat_spawnRate.
        StartCoroutine(SpawnCats());
    }

    /// <summary>
    /// Only exact milestone values change settings. Any other value keeps the last settings
    /// applied.
    /// </summary>
    private void SpawnChance()
    {
        // Sets the spawn chance for the two different enemy types, changes as the player moves through the milestones.
        
        switch(mileStone)
        {
            case 5000:
                cat_spawnRate = 1.3f;
                enemyList[0].spawnChance = 100;
                enemyList[1].spawnChance = 0;
                enemyList[2].spawnChance = 0;
                break;

            case 7500:
                cat_spawnRate = 1.2f;
                maxSpawn = 2;
                break;

            case 15000:
                maxSpawn = 3; 
                enemyList[0].spawnChance = 80;
                enemyList[1].spawnChance = 20;
                enemyList[2].spawnChance = 0;
                 break;

            case 32500:
                enemyList[0].spawnChance = 60;
                enemyList[1].spawnChance = 40;
                enemyList[2].spawnChance = 10;
                break;

            case 40000:
                maxSpawn = 4;
                cat_spawnRate = 1.3f;
                enemyList[0].spawnChance = 40;
                enemyList[1].spawnChance = 80;
                enemyList[2].spawnChance = 20;
                break;

            case 60000:
                maxSpawn = 5;
                enemyList[0].spawnChance = 10;
                enemyList[1].spawnChance = 50;
                enemyList[2].spawnChance = 70;
                break;

            case 70000:
                maxSpawn = 6;
                enemyList[0].spawnChance = 5;
                enemyList[1].spawnChance = 60;
                enemyList[2].spawnChance = 80;
                break;
        }
        
    }

    private void RandomBoss()
    {
        AudioManager.controller.ChangeMusic(2);
        bossSpawned = true;
        bossType = bossTypeArray[Random.Range(0, bossTypeArray.Length)];
    }

    private void deleteEnemies()
    {
        if(bossSpawned)
        {
            foreach(GameObject e in enemyArray)
            {
                if(e != null)
                {
                    e.GetComponent<EnemyController>().sV.moveSpeed = 20f;

                    // A position differs from its clamped copy only when it lies outside the
                    // boundary. Y is compared against 0, so any height also counts as outside.
                    if(e.transform.position != new Vector3(Mathf.Clamp(e.transform.position.x, boundary.xMin, boundary.xMax),
                                                        0.0f,
                                                        Mathf.Clamp(e.transform.position.z, boundary.zMin, boundary.zMax)))
                    {
                        Destroy(e);
                        // Any crow removed during a boss resets the count to zero.
                        currentlySpawned = 0;
                    }
                }
            }
            foreach(GameObject cat in spawnedCatArray)
            {
                if(cat != null)
                {
                    // Cats are taken out of the pool first, so a destroyed cat is never handed out
                    // again.
                    objectPooling.objectPoolList.Remove(cat);
                    cat.GetComponent<EnemyController>().sV.moveSpeed = 20f;

                    if(cat.transform.position != new Vector3(Mathf.Clamp(cat.transform.position.x, boundary.xMin, boundary.xMax),
                                                        0.0f,
                                                        Mathf.Clamp(cat.transform.position.z, boundary.zMin, boundary.zMax)))
                    {
                        Destroy(cat);
                    }
                }
            }
        }

        else if(waitForWave)
        {
            // Runs only without a boss, whose block above already destroys the crows that leave
            // and zeroes the count, so no crow is counted twice.
            foreach(GameObject e in enemyArray)
            {
                if(e != null)
                {
                    if(e.transform.position != new Vector3(Mathf.Clamp(e.transform.position.x, boundary.xMin, boundary.xMax),
                                                            0.0f,
                                                            Mathf.Clamp(e.transform.position.z, boundary.zMin, boundary.zMax)))
                    {
                        Destroy(e);
                        // Each crow that leaves the screen frees one slot. The wave hold ends when
                        // the count reaches zero.
                        currentlySpawned -=1;
                    }
                }
            }

            if(currentlySpawned == 0)
            {
                waitForWave = false;
            }
        }
    }

    private void SpawnEnemies()
    {
        //When the milestone is reached, the next enemy type is unlocked and can start to spawn depending on its spawn chance.

        if(bossSpawned == false && !waitForWave)
        {
            for (int i = 0; i < enemyList.Count; i++)
            {
                // Each type is rolled on its own, so one tick can add several crows, up to
                // maxSpawn.
                if(Random.value * 100 < enemyList[i].spawnChance && currentlySpawned < maxSpawn)
                {
                    Instantiate (enemyList[i].enemyType, new Vector3(0, 0, 13), Quaternion.Euler(0, 180, 0));
                    currentlySpawned += 1;
                }
            }
        }
    }
    

}

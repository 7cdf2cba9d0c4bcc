using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Homing missile that flies out on a random heading for 0.2s, then chases the nearest living enemy
/// or the MissileTarget object.
/// </summary>
public class MissileFlare_Type01 : MonoBehaviour
{
    //Unity Inspector Variables
    [HideInInspector] public GameObject missileTarget;
    [HideInInspector] public GameObject closestEnemy;

    [HideInInspector] public EnemyController eController;

    public int damage = 2;

    public float startingSpeed = 20;
    public float moveSpeed = 30;
    public float directionTimer = 0;

    //Private
    List<GameObject> enemyList = new List<GameObject>();
    GameObject[] enemyArray;

    //Virtual
    public virtual void Start()
    {
        // Random start rotation spreads a volley of missiles.
        transform.rotation = Random.rotation;
        missileTarget = GameObject.FindGameObjectWithTag("MissileTarget");
    }

    public virtual void OnEnable()
    {
        transform.rotation = Random.rotation;
        // Pooled missiles restart the 0.2s delay on every reuse.
        directionTimer = 0;
    }

    public virtual void Update()
    {
        AddEnemyToArray();
        closestEnemy = GetClosestEnemy();

        EnemyFinder();
    }

    public virtual void EnemyFinder()
    {
        //Move with speed
        transform.Translate(startingSpeed * Time.deltaTime, 0, 0);
        directionTimer += Time.deltaTime;

        // Homing starts after 0.2s of travel.
        if (directionTimer >= 0.2f)
        {
            //If we have an enemy then move towards him
            if (closestEnemy != null)
            {
                transform.position = Vector3.MoveTowards(transform.position, closestEnemy.transform.position, moveSpeed * Time.deltaTime);
                //Check and see if current enemy is dead
                if (eController.sV.isDead)
                {
                    closestEnemy = GetClosestEnemy();
                }
            }
            //If we don't then stay towards missileTarget
            else
            {
                transform.position = Vector3.MoveTowards(transform.position, missileTarget.transform.position, moveSpeed * Time.deltaTime);
            }
        }
    }

    //Return enemy gameobject
    public virtual GameObject GetClosestEnemy()
    {
        //Store closest distance as int and game object
        float distance = 10000f;
        // Start at 10000 so any enemy nearer than that counts; returns null when none is alive.
        GameObject closestEnemy = null;

        //Foreach enemy find the closest
        for (int i = 0; i < enemyArray.Length; i++)
        {
            // Overwrites the shared eController field for each enemy scanned.
            eController = enemyArray[i].GetComponent<EnemyController>();

            float currentDistance = Vector3.Distance(enemyArray[i].transform.position, transform.position);
            if (currentDistance < distance && eController.sV.isDead == false)
            {
                distance = currentDistance;
                closestEnemy = enemyArray[i];
            }
        }

        return closestEnemy;
    }

    //Add to list, create game object array with updated list, clear list
    public virtual void AddEnemyToArray()
    {
        // Tags are searched every frame; the list is only a buffer for building the array.
        enemyList.AddRange(GameObject.FindGameObjectsWithTag("Enemy"));
        enemyList.AddRange(GameObject.FindGameObjectsWithTag("EnemyCat"));
        enemyList.AddRange(GameObject.FindGameObjectsWithTag("EnemyBoss"));

        enemyArray = enemyList.ToArray();

        //Remove enemy from list to clear
        foreach (GameObject go in enemyArray)
        {
            if (enemyList.Contains(go))
            {
                enemyList.Remove(go);
            }
        }
    }

    //Virtual
    public virtual void OnTriggerEnter(Collider other)
    {
        // Missiles pass through dead enemies.
        if (other.tag == "Enemy" || other.tag == "EnemyCat")
        {
            if (!other.GetComponent<EnemyController>().sV.isDead)
            {
                other.GetComponent<EnemyController>().TakeHealth(damage);
                gameObject.SetActive(false);
            }
        }

        else if (other.tag == "EnemyBoss")
        {
            if (!other.GetComponent<EnemyController>().sV.isDead)
            {
                //***** Using this value only because if multiple bullet types, should only do max damage once ******
                other.GetComponent<EnemyController>().TakeHealth(10);
                gameObject.SetActive(false);
            }
        }

        else if (other.tag == "BulletSetFalse")
        {
            gameObject.SetActive(false);
        }
    }
}

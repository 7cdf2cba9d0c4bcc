using System.Collections.Generic;
using UnityEngine;

public class ObjectPooling : MonoBehaviour
{
    /// <summary>
    /// Shared state: callers set this before each GetPoolObject() call. It must also be set before
    /// Start.
    /// </summary>
    public GameObject objectToMake;

    public int poolAmount = 20; //default amount of objects for the pool.
    public bool Growth = true;
    public List<GameObject> objectPoolList = new List<GameObject>();

    private void Start()
    {
        for(int i = 0; i < poolAmount; i++)
        {
            GameObject tempPoolObject = Instantiate(objectToMake, transform);
            tempPoolObject.SetActive(false);
            objectPoolList.Add(tempPoolObject);
        }
    }

    public GameObject GetPoolObject()
    {
        //Goes through the current list of objects, finding if one is inactive, then will return that object.
        for (int i = 0; i < objectPoolList.Count; i++)
        {
            // Matching on the prefab name plus Unity's "(Clone)" suffix lets one pool hold several
            // prefab types. Renamed instances are never reused.
            if(!objectPoolList[i].activeInHierarchy && objectPoolList[i].name == objectToMake.name + "(Clone)")
            {
                return objectPoolList[i];
            }
        }
        
        // If no objects are found to be inactive and growth is turned on, a new object will be created, added to the list,
        // and returned to where its called from, if a new object is not needed it will return a blank/null.
        if(Growth == true)
        {
            // A grown instance is returned active, unlike the pre-made ones.
            GameObject current = Instantiate(objectToMake, transform);
            objectPoolList.Add(current);
            return current;
        }
        
        // null comes back only when growth is off and no matching inactive object exists. Callers
        // must check.
        return null;
    }

    public GameObject GetPoolObject(GameObject objToMake)
    {
        //Goes through the current list of objects, finding if one is inactive, then will return that object.
        for (int i = 0; i < objectPoolList.Count; i++)
        {
            if(!objectPoolList[i].activeInHierarchy && objectPoolList[i].name == objToMake.name + "(Clone)")
            {
                return objectPoolList[i];
            }
        }
        
        // If no objects are found to be inactive and growth is turned on, a new object will be created, added to the list,
        // and returned to where its called from, if a new object is not needed it will return a blank/null.
        if(Growth == true)
        {
            GameObject current = Instantiate(objToMake, transform);
            objectPoolList.Add(current);
            return current;
        }
        
        return null;
    }
}

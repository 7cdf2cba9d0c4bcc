using UnityEngine;

/// <summary>
/// Parent of a bullet group; it turns itself off once every child is inactive and reloads them when
/// disabled.
/// </summary>
public class BulletParentHolder : MonoBehaviour
{
    //Unity Inspector Variables
    [SerializeField] GameObject[] childBulletArray;
    [SerializeField] bool isSpecialAttack;

    [SerializeField] Vector3[] childPositions;

    //Private
    bool stillActive = true;

    void Update()
    {
        //Loop through array of child bullets
        foreach (GameObject childBullet in childBulletArray)
        {
            //If one is active then dont change anything
            if (childBullet.activeInHierarchy == false)
            {
                stillActive = false;
            }

            else
            {
                stillActive = true;
                break;
            }
        }

        //If none of them are active anymore then set this object to false
        if (!stillActive)
        {
            gameObject.SetActive(false);
        }
    }

    private void OnDisable()
    {
        // Reset so the next Update after reactivation does not disable the group at once.
        stillActive = true;

        //Determine which attack to do
        if (!isSpecialAttack)
        {
            for (int i = 0; i < childBulletArray.Length; i++)
            {
                //First bullet is the parent bullet
                if (i == 0)
                {
                    childBulletArray[i].transform.position = transform.position;
                }

                //Every other bullet is based off this position
                else
                {
                    // childPositions[i - 1] is the offset of child i, so it needs Length - 1
                    // entries.
                    childBulletArray[i].transform.position = childPositions[i - 1] + transform.position;
                }

                childBulletArray[i].SetActive(true);
            }
        }

        else
        {
            foreach (GameObject childBullet in childBulletArray)
            {
                //Activate and reposition
                childBullet.SetActive(true);
                // Special attacks stack all children on the parent position.
                childBullet.transform.position = transform.position;
            }
        }
    }
}

/*
 * Moves a bullet forward and handles its hits, choosing the target by its own tag, either player
 * or enemy bullet.
 */
using UnityEngine;

public class BulletController : MonoBehaviour
{
    public float moveSpeed = 5;
    public int bulletDamage = 3;

    //Virtual
    public virtual void Update()
    {
        // Travels along its own Z axis, so the rotation set by whoever spawned it decides
        // direction.
        transform.Translate(0f, 0, moveSpeed * Time.deltaTime);
    }

    //Private
    private void OnTriggerEnter(Collider other)
    {
        // This tag is checked first, so a bullet of any owner hitting such an object simply
        // deactivates.
        if (other.tag == "BulletSetFalse")
        {
            gameObject.SetActive(false);
        }

        //For player bullets
        else if (gameObject.tag == "PlayerBullet")
        {
            if (other.tag == "Enemy" || other.tag == "EnemyCat")
            {
                // Dead enemies are skipped and the bullet flies on, so corpses never absorb shots.
                if (!other.GetComponent<EnemyController>().sV.isDead)
                {
                    other.GetComponent<EnemyController>().TakeHealth(bulletDamage);
                    gameObject.SetActive(false);
                }
            }

            else if (other.tag == "EnemyBoss")
            {
                //***** Using this value only because if multiple bullet types, should only do max damage once ******
                other.GetComponent<EnemyController>().TakeHealth(10);
                gameObject.SetActive(false);
            }
        }

        //For enemy bullets
        else if (gameObject.tag == "EnemyBullet")
        {
            if (other.tag == "Player")
            {
                // Enemy bullets always deactivate on hitting the player, taking bulletDamage.
                other.GetComponent<PlayerController>().TakeHealth(bulletDamage);
                gameObject.SetActive(false);
            }
        }
    }
}

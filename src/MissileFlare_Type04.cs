/*
 * Flies forward along local Z while its yaw sweeps back and forth, hurting living enemies on
 * contact and vanishing on reset triggers.
 */
using UnityEngine;

public class MissileFlare_Type04 : MonoBehaviour
{
    //Unity Inspector Variables
    [SerializeField] private int damage = 3;

    //Public
    public float moveSpeed = 15f;

    //Private
    [SerializeField] float rotateSpeed = 40;

    private void Update()
    {
        transform.Translate(0f, 0, moveSpeed * Time.deltaTime);
        // PingPong of time times 40 over 0 to 120, minus 60, gives a yaw from -60 to 60. Example:
        // at 1.5 seconds, 60 becomes 0 degrees, and each full sweep takes 3 seconds.
        transform.rotation = Quaternion.Euler(0f, Mathf.PingPong(Time.time * rotateSpeed, 120) - 60, 0f);
    }

    private void OnTriggerEnter(Collider other)
    {
        if (other.tag == "Enemy" || other.tag == "EnemyCat")
        {
            // Dead enemies don't stop the missile, so it flies on through corpses.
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
            // Reset objects deactivate the missile so the pool can reuse it.
            gameObject.SetActive(false);
        }
    }
}

/*
 * Moves the player ship toward the mouse each frame, tracks health with on-screen icons, and runs
 * a blinking respawn sequence after each hit. The attack controllers read the public _isSpawning
 * flag to hold fire during that sequence. TakeHealth also cancels and resets the linked attack
 * controller's pick-ups. Losing the last health freezes time and hands over to the score script's
 * lose screen.
 */
using System.Collections;
using UnityEngine;

public class PlayerController : MonoBehaviour
{
    // Variables
    [SerializeField] private ScoreScript scoreScript;
    [SerializeField] private Remake_PlayerAttackController attackController;
    private Rigidbody rb;
    public Boundary boundary;

    [Header("Health Variables")]
    [SerializeField] private GameObject[] healthIconArray;
    [SerializeField] private int currentHealth;
    [SerializeField] private const int maxHealth = 3;

    [SerializeField] private GameObject pModel;
    private Vector3 mousePosition;
    public bool _isSpawning = true;

    private void Start()
    {
        currentHealth = maxHealth;
        // The Rigidbody must be fetched before the respawn coroutine starts, because its first
        // step zeroes the velocity.
        rb = GetComponent<Rigidbody>();
        StartCoroutine(IsSpawnning());
    }

    private void Update()
    {
        // Mouse Follower
        if (Time.timeScale != 0)
        {
            // The cursor's world point is clamped into the boundary, moved one unit forward on z
            // and flattened to y 0. MoveTowards then limits the ship to 50 units per second, for
            // example 1 unit in a 0.02 s frame, and deltaTime grows with the 3x time scale.
            mousePosition = Camera.main.ScreenToWorldPoint(Input.mousePosition);
            mousePosition.x = Mathf.Clamp(mousePosition.x, boundary.xMin, boundary.xMax);
            mousePosition.z = Mathf.Clamp(mousePosition.z, boundary.zMin, boundary.zMax) + 1;
            mousePosition.y = 0;
            transform.position = Vector3.MoveTowards(transform.position, mousePosition, Time.deltaTime * 50);
        }
        
        // Faster/Back to Normal Game
        if (Input.GetKey(KeyCode.Alpha8) && Input.GetKeyDown(KeyCode.Alpha9))
        {
            // Holding 8 and pressing 9 retags the ship so it cannot be hit while the game runs
            // three times faster.
            gameObject.tag = "EnemyReset";
            Time.timeScale = 3;
        }
        else if (Input.GetKey(KeyCode.Alpha8) && Input.GetKeyDown(KeyCode.Alpha0))
        {
            gameObject.tag = "Player";
            Time.timeScale = 1;
        }
    }

    public void AddHealth(int Health)
    {
        // Nothing changes at full health; otherwise icon currentHealth - 1 is shown, so going from
        // 2 to 3 health enables icon 2.
        if (currentHealth < maxHealth)
        {
            currentHealth += Health;
            healthIconArray[currentHealth - 1].SetActive(true);
        }
    }

    public void TakeHealth(int Damage)
    {
        currentHealth -= Damage;
        // The icon at the new health value is hidden, so 3 health with 1 damage hides icon 2.
        healthIconArray[currentHealth].SetActive(false);
        if (currentHealth <= 0)
        {
            Time.timeScale = 0;
            scoreScript.LoseScene();
        }

        // reset the Attack Pick Up so you cant stack it 
        attackController.StopAllCoroutines();
        attackController.ResetAttack();
        StartCoroutine(IsSpawnning());
    }

    private IEnumerator IsSpawnning()
    {
        // Four off/on cycles of 0.25 s each blink the model for two seconds of scaled time, and
        // the tag and flag are restored only after the last cycle.
        _isSpawning = true;
        rb.velocity = new Vector3(0,0,0);
        gameObject.tag = "EnemyReset";
        transform.position = new Vector3(0, 0, -7.75f);
        for(int i = 0; i < 4; i++)
        {
            pModel.SetActive(false);
            yield return new WaitForSeconds(0.25f);
            pModel.SetActive(true);
            yield return new WaitForSeconds(0.25f);
        }
        _isSpawning = false;
        gameObject.tag = "Player";
    }
}

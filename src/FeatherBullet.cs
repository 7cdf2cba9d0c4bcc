/*
 * Holds the bullet still while its animation plays; StartMovement freezes the animation and lets
 * Update move it forward along local z each frame.
 */
using UnityEngine;

public class FeatherBullet : BulletController
{
    private Animator anim;

    [SerializeField] private bool stopMovement = true;

    private void Start()
    {
        anim = GetComponent<Animator>();
    }

    public override void Update()
    {
        if (stopMovement == false) 
        {
            transform.Translate(0, 0, moveSpeed * Time.deltaTime);
        }
    }

    public void StartMovement()
    {
        anim.speed = 0;    // 애니메이션 정지
        stopMovement = false;
    }

    private void OnDisable()
    {
        // Resetting both values means the next enable starts stationary with the animation playing
        // again.
        stopMovement = true;
        anim.speed = 1;
    }
}

/*
 * Copies the body's velocity into the Animator's velocityX and velocityY every frame so animation
 * states follow movement.
 */
using UnityEngine;

public class PlayerAnimatorCtrl : MonoBehaviour
{
    private Animator animator;
    private Rigidbody2D rigid;
    void Start()
    {
        animator = GetComponent<Animator>();
        rigid = GetComponent<Rigidbody2D>();
    }

    void Update()
    {
        float vx = rigid.velocity.x;
        float vy = rigid.velocity.y;
        animator.SetFloat("velocityX", vx);
        animator.SetFloat("velocityY", vy);
    }
}

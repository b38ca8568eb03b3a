/*
 * Plays a landing effect after a hard fall. Once the parent body falls faster than 20 units per
 * second, it remembers the fall. When vertical speed next reads exactly zero, it fires the Ground
 * trigger.
 */
using UnityEngine;

public class PlayerFallDust : MonoBehaviour
{
    private Rigidbody2D rb;
    private Animator anim;
    private bool fallFromHigh;

    void Start()
    {
        fallFromHigh = false;
        rb = GetComponentInParent<Rigidbody2D>();
        anim = GetComponent<Animator>();
    }

    // Update is called once per frame
    void Update()
    {
        if (rb.velocity.y < -20)
        {
           
            fallFromHigh = true;
        }
        else if (fallFromHigh && rb.velocity.y == 0)
        {
            fallFromHigh = false;
            anim.SetTrigger("Ground");
        }
    }
}

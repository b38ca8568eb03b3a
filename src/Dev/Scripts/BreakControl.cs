/*
 * When an object tagged Relay first hits this object, it sets the Pressed flag on the broken
 * blocks' Animator. Then, every half second, it breaks the next child of brokenBlocks in order
 * through that child's Destructable break effect. It stops once the last child has been visited,
 * and skips a child that is this object itself.
 */
using UnityEngine;

public class BreakControl : MonoBehaviour
{
    public GameObject brokenBlocks;
    private Animator animator;
    /// <summary>
    /// Index of the next child to break; it advances on every call, skipped children included.
    /// </summary>
    private int index;
    private bool trigger;

    void Start()
    {
        trigger = false;
        if (brokenBlocks != null)
        {
            animator = brokenBlocks.GetComponent<Animator>();
        }
    }

    private void OnCollisionEnter2D(Collision2D collision)
    {
        // trigger and the Pressed check stop repeated hits from starting a second breaking
        // sequence.
        if (!trigger && collision.gameObject.CompareTag("Relay") && !animator.GetBool("Pressed"))
        {
            trigger = true;
            animator.SetBool("Pressed", true);
            InvokeRepeating("BreakBlock", 0f, 0.5f);
        }
    }
    private void BreakBlock()
    {
        GameObject block = brokenBlocks.transform.GetChild(index++).gameObject;
        if (block.Equals(gameObject))
        {
            return;
        }
        block.GetComponent<Destructable>().BreakEffect();
        if (index == brokenBlocks.transform.childCount)
        {
            CancelInvoke("BreakBlock");
        }
    }
}

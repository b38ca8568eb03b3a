/*
 * When an object tagged Relay hits this object, it opens the door once. It sets the door
 * Animator's Pressed flag and disables the door's box collider so the door stops blocking.
 */
using UnityEngine;

public class DoorCtrl : MonoBehaviour
{
    public GameObject door;
    private Animator animator;
    private void Start()
    {
        if(door != null)
        {
            animator = door.GetComponent<Animator>();
        }
    }
    private void OnCollisionEnter2D(Collision2D collision)
    {
        if (collision.gameObject.CompareTag("Relay") && !animator.GetBool("Pressed"))
        {
            animator.SetBool("Pressed", true);
            door.GetComponent<BoxCollider2D>().enabled = false;
        }
    }
}

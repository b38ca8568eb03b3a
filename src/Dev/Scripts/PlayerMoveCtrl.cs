/*
 * Moves one of two heroes from the keyboard, with the player flag choosing WASD over the arrow
 * keys. While idle, the body has its x position frozen so it cannot be pushed sideways. A movement
 * key or belt contact lifts that freeze for the frame and sets horizontal velocity directly, with
 * belt speed added to walking speed. A jump needs a short downward box cast to hit the ground
 * layers, and input stops once the controller reports dead.
 */
using UnityEngine;

public class PlayerMoveCtrl : MonoBehaviour
{
    [SerializeField]
    private bool player;
    [SerializeField]
    private LayerMask groundLayerMask = 0;
    [SerializeField]
    private float vertical = 12f, horizontal = 5f;

    private GameController gameCtrl;
    private Rigidbody2D rb;
    private BoxCollider2D cl;
    /// <summary>
    /// Speed of the belt being touched; it is 0 when the hero is off a belt.
    /// </summary>
    private float beltVelocity;
    private bool onBelt;

    // Start is called before the first frame update
    void Start()
    {
        GameObject gameController = GameObject.FindGameObjectWithTag("GameController");
        if (gameController == null)
        {
            Debug.Log("GameController not found");
        }
        else
        {
            gameCtrl = gameController.GetComponent<GameController>();
        }
        rb = GetComponent<Rigidbody2D>();
        cl = GetComponent<BoxCollider2D>();
    }
    private void Update()
    {
        if (gameCtrl.dead)
        {
            return;
        }
        // A hero that got no movement last frame is left with only rotation frozen, so this
        // freezes x too; the branches below undo the freeze when the hero should move.
        if (rb.constraints.Equals(RigidbodyConstraints2D.FreezeRotation))
        {
            rb.constraints = RigidbodyConstraints2D.FreezeRotation | RigidbodyConstraints2D.FreezePositionX;
        }
        if (onBelt)
        {
            rb.constraints = RigidbodyConstraints2D.FreezeRotation;
            rb.velocity = new Vector2(beltVelocity, rb.velocity.y);
        }

        if (Input.anyKey)
        {

            if (Input.GetKey(player ? KeyCode.D : KeyCode.RightArrow))
            {
                rb.constraints = RigidbodyConstraints2D.FreezeRotation;
                // Example: horizontal 5 on a belt of -2 gives an x velocity of 3.
                rb.velocity = new Vector2(horizontal + (onBelt ? beltVelocity : 0f), rb.velocity.y);
            }

            // When both keys are held, left runs last and its velocity wins.
            if (Input.GetKey(player ? KeyCode.A : KeyCode.LeftArrow))
            {
                rb.constraints = RigidbodyConstraints2D.FreezeRotation;
                rb.velocity = new Vector2(-1 * horizontal + (onBelt ? beltVelocity : 0f), rb.velocity.y);
            }

            // GetKeyDown fires once per press, so holding the key gives a single jump.
            if (Input.GetKeyDown(player ? KeyCode.W : KeyCode.UpArrow) && IsGrounded())
            {
                rb.constraints = RigidbodyConstraints2D.FreezeRotation;
                rb.velocity = new Vector2(rb.velocity.x, vertical);
            }
        }
    }
    /// <summary>
    /// Puts the object on layer 2, Unity's Ignore Raycast layer, during the cast so the box swept
    /// from its own bounds does not hit itself. The sweep reaches only 0.01 below the collider,
    /// then the original layer is restored.
    /// </summary>
    private bool IsGrounded()
    {
        float extraHeight = .01f;
        int layer = gameObject.layer;
        gameObject.layer = 2;
        RaycastHit2D raycastHit = Physics2D.BoxCast(cl.bounds.center, cl.bounds.size, 0f, Vector2.down, extraHeight, groundLayerMask);
        gameObject.layer = layer;
        if (raycastHit.collider != null)
        {
            return true;
        }
        else
        {
            return false;
        }
    }
    private void OnCollisionEnter2D(Collision2D collision)
    {
        if (collision.gameObject.CompareTag("Belt"))
        {
            onBelt = true;
            beltVelocity = collision.gameObject.GetComponent<BeltInfo>().velocity;
        }
    }
    /// <summary>
    /// Clearing belt speed to 0 stops movement from adding it.
    /// </summary>
    private void OnCollisionExit2D(Collision2D collision)
    {
        if (collision.gameObject.CompareTag("Belt"))
        {
            onBelt = false;
            beltVelocity = 0;
        }
    }


}

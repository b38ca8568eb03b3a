/*
 * Lets a hero carry relays. This child object marks the hand, mirrored to whichever side the hero
 * moves toward. The hero's down key picks up a movable relay whose first child's collider overlaps
 * the hero's collider; the relay becomes a trigger that eases toward the hand each frame. Pressing
 * the key again drops the relay with its x position frozen.
 */
using UnityEngine;

public class RelayTarget : MonoBehaviour
{
    public GameController gameCtrl;
    public bool player;
    public GameObject[] relays;
    public GameObject picked;

    private Rigidbody2D rigid;
    /// <summary>
    /// Hand offset from the parent; its x sign is flipped to face the direction of travel.
    /// </summary>
    private Vector3 local;
    private float v;
    private KeyCode key;
    private BoxCollider2D playerCollider, relayCollider;
    private void Start()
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
        rigid = GetComponentInParent<Rigidbody2D>();
        local = transform.localPosition;
        key = player ? KeyCode.S : KeyCode.DownArrow;
        relays = GameObject.FindGameObjectsWithTag("Relay");
        playerCollider = GetComponentInParent<BoxCollider2D>();
    }

    void Update()
    {
        if (gameCtrl.dead)
        {
            return;
        }
        Flip();
        if (picked != null)
        {
            Follow();
        }
        if (Input.GetKeyDown(key))
        {
            // 抓起或释放
            PickOrDrop();
        }
    }
    private void Flip()
    {
        // 翻转
        v = rigid.velocity.x;
        // The 0.1 dead zone stops flips caused by tiny speeds. Example: moving right at 0.5 with
        // local.x at -0.4 makes local.x 0.4.
        if (local.x < 0 && v > .1f)
        {
            local.x = -local.x;
            transform.localPosition = local;
        }
        else if (local.x > 0 && v < -.1f)
        {
            local.x = -local.x;
            transform.localPosition = local;
        }
    }
    private void Follow()
    {
        Rigidbody2D rb = picked.GetComponent<Rigidbody2D>();
        Vector2 target = new Vector2(transform.position.x, transform.position.y);
        // Each frame covers 10 times frame time of the remaining gap, about a sixth of it at 60
        // frames per second.
        rb.MovePosition(Vector2.Lerp(rb.position, target, 10f * Time.deltaTime));
    }
    private void PickOrDrop()
    {
        if (picked == null)
        {
            // 抓起附近继电器
            foreach (GameObject relay in relays)
            {
                // Skips relays that are already triggers, as held ones are, and static relays.
                if (!relay.GetComponent<BoxCollider2D>().isTrigger && relay.GetComponent<Rigidbody2D>().bodyType != RigidbodyType2D.Static)
                {
                    // Overlap is tested against the relay's first child collider, not the relay's
                    // own collider.
                    relayCollider = relay.transform.GetChild(0).GetComponent<BoxCollider2D>();
                    if (playerCollider.bounds.Intersects(relayCollider.bounds))
                    {
                        picked = relay;
                        // As a trigger, the carried relay no longer collides physically while it
                        // follows the hand.
                        picked.GetComponent<BoxCollider2D>().isTrigger = true;
                        picked.GetComponent<Rigidbody2D>().constraints = RigidbodyConstraints2D.FreezeRotation;
                        return;
                    }
                }
            }
        }
        else
        {
            // 释放手中继电器
            picked.GetComponent<BoxCollider2D>().isTrigger = false;
            // The dropped relay can still fall but cannot slide sideways.
            picked.GetComponent<Rigidbody2D>().constraints = RigidbodyConstraints2D.FreezeRotation | RigidbodyConstraints2D.FreezePositionX;
            picked = null;
        }
    }

}

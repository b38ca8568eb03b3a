/*
 * Turns a block into flying pieces. The child rigidbodies stay unsimulated until BreakEffect hides
 * the block's sprite and collider. Then each piece is simulated, pushed by baseForce plus a random
 * offset, spun by baseTorque plus a random amount, set to fade, and destroyed after two seconds.
 */
using UnityEngine;

public class Destructable : MonoBehaviour
{
    [SerializeField]
    private Vector2 baseForce = new Vector2(-100,50), randForceRange = new Vector2(100, 50);
    [SerializeField]
    private float baseTorque = 100, randTorqueRange = 100;

    private Rigidbody2D[] RBs;

    void Start()
    {
        RBs = GetComponentsInChildren<Rigidbody2D>();
    
        foreach(Rigidbody2D rb in RBs)
        {
            rb.simulated = false;
        }
    }

    public void BreakEffect()
    {
        GetComponent<SpriteRenderer>().enabled = false;
        GetComponent<BoxCollider2D>().enabled = false;
        //解构碎片特效
        foreach(Rigidbody2D rb in RBs)
        {
            rb.GetComponent<PiecesFade>().trigger = true;
            float randTorque = Random.Range(-randTorqueRange, randTorqueRange);
            float randX = Random.Range(-randForceRange.x, randForceRange.x);
            float randY = Random.Range(-randForceRange.y, randForceRange.y);
            rb.simulated = true;
            rb.AddForce(baseForce + new Vector2(randX,randY));
            rb.AddTorque(baseTorque + randTorque);
            Destroy(rb.gameObject,2f);
        }

    }
}

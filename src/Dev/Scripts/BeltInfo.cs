/*
 * Stores a belt's horizontal speed, which touching heroes add to their movement.
 */
using UnityEngine;

public class BeltInfo : MonoBehaviour
{
    public float velocity;
}

// Plain stand-in for the Unity engine: 2D bodies, box colliders and box casts; bodies keep their state but never move by themselves.
using System;
using System.Linq;

namespace UnityEngine;

[Flags]
public enum RigidbodyConstraints2D { None = 0, FreezePositionX = 1, FreezePositionY = 2, FreezeRotation = 4 }

public enum RigidbodyType2D { Dynamic, Kinematic, Static }

public class Rigidbody2D : Component
{
    public Vector2 velocity;
    public float angularVelocity;
    public RigidbodyConstraints2D constraints;
    public RigidbodyType2D bodyType;
    public bool simulated = true;
    public Vector2 position => transform.position;
    public void AddForce(Vector2 force) => velocity += force * Time.deltaTime;
    public void AddTorque(float torque) => angularVelocity += torque * Time.deltaTime;
    public void MovePosition(Vector2 p) => transform.position = new Vector3(p.x, p.y, transform.position.z);
}

public abstract class Collider2D : Behaviour
{
    public bool isTrigger;
    public abstract Bounds bounds { get; }
}

public class BoxCollider2D : Collider2D
{
    public Vector2 size = new Vector2(1, 1);
    /// <summary>
    /// Ignores the collider's offset and scale, which Unity's bounds include.
    /// </summary>
    public override Bounds bounds => new Bounds(transform.position, size);
}

public class Collision2D
{
    public GameObject gameObject;
}

public struct Bounds
{
    public Vector3 center, size;

    public Bounds(Vector3 center, Vector3 size)
    {
        this.center = center;
        this.size = size;
    }

    public bool Intersects(Bounds b) => Math.Abs(center.x - b.center.x) <= (size.x + b.size.x) / 2 && Math.Abs(center.y - b.center.y) <= (size.y + b.size.y) / 2;
}

public struct RaycastHit2D
{
    public Collider2D collider;
}

public struct LayerMask
{
    int mask;
    public static implicit operator int(LayerMask m) => m.mask;
    public static implicit operator LayerMask(int mask) => new LayerMask { mask = mask };
}

public static class Physics2D
{
    public static RaycastHit2D BoxCast(Vector2 origin, Vector2 size, float angle, Vector2 direction, float distance, int layerMask)
    {
        // The angle is ignored, and the first matching collider in object order is returned rather
        // than the nearest, as Unity would give.
        var box = new Bounds(origin + direction * (distance / 2), new Vector2(size.x + Math.Abs(direction.x) * distance, size.y + Math.Abs(direction.y) * distance));
        return new RaycastHit2D { collider = Engine.Colliders().FirstOrDefault(c => (layerMask & 1 << c.gameObject.layer) != 0 && c.bounds.Intersects(box)) };
    }
}

// Unity 엔진 대역(stand-in): 상자 물리

namespace UnityEngine;

public enum ForceMode
{
    Impulse
}

public class Rigidbody : Component
{
    public Vector3 velocity, angularVelocity;
    public bool useGravity = true;

    public Vector3 position => transform.position;

    public void MovePosition(Vector3 position) => transform.position = position;

    // Impulse, 질량 1
    public void AddForce(Vector3 force, ForceMode mode) => velocity += force;
}

public class Collider : Component
{
    public Vector3 center, size = new(1f, 1f, 1f);

    public Bounds bounds => new(transform.position + center, size);
}

public struct Bounds
{
    public Vector3 min, max;

    public Bounds(Vector3 center, Vector3 size)
    {
        min = center + size * -0.5f;
        max = center + size * 0.5f;
    }

    public bool Intersects(Bounds other)
    {
        return min.x <= other.max.x && max.x >= other.min.x
            && min.y <= other.max.y && max.y >= other.min.y
            && min.z <= other.max.z && max.z >= other.min.z;
    }
}

public class Collision
{
    public GameObject gameObject;
}

public struct LayerMask
{
    public int value;

    public static implicit operator int(LayerMask mask) => mask.value;
    public static implicit operator LayerMask(int value) => new() { value = value };
}

public static class Physics
{
    internal static HashSet<(Collider, Collider)> contacts = new();

    /// <summary>
    /// A ray that starts inside a box counts as a hit; Unity's Raycast skips colliders containing
    /// its origin.
    /// </summary>
    public static bool Raycast(Vector3 origin, Vector3 direction, float maxDistance, int layerMask)
    {
        return Engine.Active<Collider>().Any(c => (layerMask & (1 << c.gameObject.layer)) != 0 && Hits(c.bounds, origin, direction, maxDistance));
    }

    private static bool Hits(Bounds b, Vector3 o, Vector3 d, float far)
    {
        float near = 0f;
        return Slab(o.x, d.x, b.min.x, b.max.x, ref near, ref far) && Slab(o.y, d.y, b.min.y, b.max.y, ref near, ref far) && Slab(o.z, d.z, b.min.z, b.max.z, ref near, ref far);
    }

    private static bool Slab(float origin, float direction, float min, float max, ref float near, ref float far)
    {
        if (direction == 0f)
        {
            return origin >= min && origin <= max;
        }
        float t1 = (min - origin) / direction, t2 = (max - origin) / direction;
        near = Math.Max(near, Math.Min(t1, t2));
        far = Math.Min(far, Math.Max(t1, t2));
        return near <= far;
    }

    // 움직인 뒤 접촉을 알린다
    internal static void Step(float dt)
    {
        List<Collider> all = Engine.Active<Collider>();
        foreach (Rigidbody body in Engine.Active<Rigidbody>())
        {
            body.velocity.y -= body.useGravity ? 9.81f * dt : 0f;
            Collider own = body.GetComponent<Collider>();
            float bottom = own?.bounds.min.y ?? 0f;
            // Only downward landing on colliders without a Rigidbody is resolved; bodies pass
            // through from the side, where Unity's solver would block them.
            body.transform.position += body.velocity * dt;

            // 위에서 고정 충돌체에 닿으면 그 위에 선다
            foreach (Collider c in all.Where(c => own != null && c.GetComponent<Rigidbody>() == null))
            {
                float top = c.bounds.max.y;
                if (own.bounds.Intersects(c.bounds) && bottom >= top - 0.001f && body.velocity.y <= 0f)
                {
                    body.transform.position.y = top - own.center.y + own.size.y * 0.5f;
                    body.velocity.y = 0f;
                }
            }
        }

        foreach (Collider a in all)
        {
            foreach (Collider b in all.Skip(all.IndexOf(a) + 1))
            {
                bool touching = a.bounds.Intersects(b.bounds);
                if ((a.GetComponent<Rigidbody>() != null || b.GetComponent<Rigidbody>() != null)
                    && (touching ? contacts.Add((a, b)) : contacts.Remove((a, b))))
                {
                    // Only Enter and Exit are sent; Unity also sends OnCollisionStay on each step
                    // of contact.
                    Send(a, b, touching ? "OnCollisionEnter" : "OnCollisionExit");
                    Send(b, a, touching ? "OnCollisionEnter" : "OnCollisionExit");
                }
            }
        }
    }

    private static void Send(Collider to, Collider other, string message)
    {
        to.gameObject.components.OfType<MonoBehaviour>().ToList().ForEach(s => s.Call(message, new Collision { gameObject = other.gameObject }));
    }
}

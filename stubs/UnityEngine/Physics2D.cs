// Stand-in for the Unity engine's 2D physics, which can't be had here: bodies with mass, gravity,
// forces, torque and drag; circle bodies against each other and against axis-aligned static boxes,
// with overlaps separated and no bounce; the collision messages; Raycast.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum ForceMode2D { Force, Impulse }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        /// <summary>Degrees per second.</summary>
        public float angularVelocity;
        public float drag;
        public float mass = 1;
        Vector2 force;
        float torque;
        internal bool touching;

        /// <summary>A force acts over the next physics step; an impulse changes the velocity at once.</summary>
        public void AddForce(Vector2 force, ForceMode2D mode = ForceMode2D.Force)
        {
            if (mode == ForceMode2D.Impulse)
            {
                velocity += force / mass;
            }
            else
            {
                this.force += force;
            }
        }

        public void AddTorque(float torque)
        {
            this.torque += torque;
        }

        /// <summary>True while the body has any contact.</summary>
        public bool IsTouchingLayers() => touching;

        internal void Move(float dt)
        {
            CircleCollider2D circle = GetComponent<CircleCollider2D>();
            // A body with no CircleCollider2D gets the inertia of a 0.5-radius disc here, where
            // Unity derives the inertia from the body's actual colliders.
            float radius = circle ? circle.radius : 0.5f;
            // Gravity is fixed at (0, -9.81) here with no gravity scale, where Unity uses
            // Physics2D.gravity times the body's gravityScale.
            velocity += (new Vector2(0, -9.81f) + force / mass) * dt;
            velocity /= 1 + drag * dt;
            angularVelocity += torque / (mass * radius * radius / 2) * dt * Mathf.Rad2Deg;
            transform.position += (Vector3)(velocity * dt);
            transform.rotation = Quaternion.AroundZ(angularVelocity * dt) * transform.rotation;
            force = Vector2.zero;
            torque = 0;
            touching = false;
        }
    }

    public class Collider2D : Component
    {
    }

    public class CircleCollider2D : Collider2D
    {
        public float radius = 0.5f;
    }

    /// <summary>Axis-aligned; for static obstacles.</summary>
    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1, 1);
    }

    public struct ContactPoint2D
    {
        public Vector2 point;
    }

    public class Collision2D
    {
        public GameObject gameObject;
        public ContactPoint2D[] contacts;

        public Transform transform => gameObject.transform;
    }

    public struct RaycastHit2D
    {
        /// <summary>
        /// Only the transform is filled. Unity's hit also carries the point, normal, distance and
        /// collider.
        /// </summary>
        public Transform transform;

        /// <summary>True when something was hit.</summary>
        public static implicit operator bool(RaycastHit2D hit) => hit.transform;
    }

    public static class Physics2D
    {
        const float Skin = 0.01f;
        static HashSet<(Collider2D, Collider2D)> contacts = new HashSet<(Collider2D, Collider2D)>();

        internal static void Reset()
        {
            contacts.Clear();
        }

        static List<T> All<T>() where T : Component => Engine.scene.SelectMany(g => g.components.OfType<T>()).ToList();

        /// <summary>One step: move the bodies, resolve the contacts, then send Enter, Stay and Exit messages.</summary>
        internal static void Step()
        {
            foreach (Rigidbody2D body in All<Rigidbody2D>())
            {
                body.Move(Time.deltaTime);
            }
            List<Collider2D> colliders = All<Collider2D>();
            Dictionary<(Collider2D, Collider2D), Vector2> now = new Dictionary<(Collider2D, Collider2D), Vector2>();
            for (int i = 0; i < colliders.Count; i++)
            {
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    if (Touch(colliders[i], colliders[j], out Vector2 point))
                    {
                        now[(colliders[i], colliders[j])] = point;
                    }
                }
            }
            foreach (KeyValuePair<(Collider2D a, Collider2D b), Vector2> contact in now)
            {
                string message = contacts.Contains(contact.Key) ? "OnCollisionStay2D" : "OnCollisionEnter2D";
                Send(contact.Key.a, contact.Key.b, contact.Value, message);
                Send(contact.Key.b, contact.Key.a, contact.Value, message);
            }
            foreach ((Collider2D a, Collider2D b) in contacts.Where(c => !now.ContainsKey(c)))
            {
                Send(a, b, default, "OnCollisionExit2D");
                Send(b, a, default, "OnCollisionExit2D");
            }
            contacts = now.Keys.ToHashSet();
        }

        static void Send(Collider2D to, Collider2D other, Vector2 point, string message)
        {
            if (!to)
            {
                return;
            }
            Collision2D collision = new Collision2D { gameObject = other.gameObject, contacts = new[] { new ContactPoint2D { point = point } } };
            foreach (MonoBehaviour script in Engine.Scripts(to.gameObject))
            {
                Engine.Call(script, message, collision);
            }
        }

        static bool Touch(Collider2D a, Collider2D b, out Vector2 point)
        {
            point = default;
            if (!(a is CircleCollider2D))
            {
                (a, b) = (b, a);
            }
            Rigidbody2D bodyA = a.GetComponent<Rigidbody2D>(), bodyB = b.GetComponent<Rigidbody2D>();
            // Two box colliders never touch here, where Unity reports box-box contacts whenever
            // one of them has a body.
            if (!(a is CircleCollider2D circle) || (!bodyA && !bodyB))
            {
                return false;
            }
            Vector2 center = a.transform.position;
            Vector2 normal;
            float depth;
            if (b is CircleCollider2D other)
            {
                Vector2 apart = (Vector2)b.transform.position - center;
                float distance = apart.magnitude;
                if (distance > circle.radius + other.radius + Skin)
                {
                    return false;
                }
                normal = distance > 0 ? apart / distance : Vector2.up;
                depth = circle.radius + other.radius - distance;
                point = center + normal * circle.radius;
            }
            else
            {
                Vector2 boxCenter = b.transform.position, half = ((BoxCollider2D)b).size / 2;
                point = new Vector2(Mathf.Clamp(center.x, boxCenter.x - half.x, boxCenter.x + half.x), Mathf.Clamp(center.y, boxCenter.y - half.y, boxCenter.y + half.y));
                Vector2 apart = point - center;
                float distance = apart.magnitude;
                if (distance > circle.radius + Skin)
                {
                    return false;
                }
                float insideX = half.x - Mathf.Abs(center.x - boxCenter.x), insideY = half.y - Mathf.Abs(center.y - boxCenter.y);
                if (distance > 0)
                {
                    normal = apart / distance;
                    depth = circle.radius - distance;
                }
                else if (insideX < insideY)
                {
                    normal = new Vector2(boxCenter.x > center.x ? 1 : -1, 0);
                    depth = insideX + circle.radius;
                }
                else
                {
                    normal = new Vector2(0, boxCenter.y > center.y ? 1 : -1);
                    depth = insideY + circle.radius;
                }
            }
            Resolve(bodyA, bodyB, normal, depth);
            return true;
        }

        /// <summary>Separates the two along the normal (from a to b) and removes the speed with which they close.</summary>
        static void Resolve(Rigidbody2D a, Rigidbody2D b, Vector2 normal, float depth)
        {
            float weightA = a ? 1 / a.mass : 0, weightB = b ? 1 / b.mass : 0, weight = weightA + weightB;
            float closing = Vector2.Dot((b ? b.velocity : Vector2.zero) - (a ? a.velocity : Vector2.zero), normal);
            // Only the normal speed is removed and no friction acts, where Unity's default 2D
            // material has nonzero friction.
            Vector2 push = normal * (closing < 0 ? -closing / weight : 0), shift = normal * (depth > 0 ? depth / weight : 0);
            if (a)
            {
                a.velocity -= push * weightA;
                a.transform.position -= (Vector3)(shift * weightA);
                a.touching = true;
            }
            if (b)
            {
                b.velocity += push * weightB;
                b.transform.position += (Vector3)(shift * weightB);
                b.touching = true;
            }
        }

        /// <summary>The first collider on the ray; one that holds the origin is hit at once.</summary>
        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance)
        {
            Vector2 d = direction.normalized;
            RaycastHit2D hit = default;
            foreach (Collider2D collider in All<Collider2D>())
            {
                Vector2 center = collider.transform.position;
                float t = collider is CircleCollider2D circle ? RayCircle(origin - center, d, circle.radius) : RayBox(origin - center, d, ((BoxCollider2D)collider).size / 2);
                if (t >= 0 && t <= distance)
                {
                    distance = t;
                    hit.transform = collider.transform;
                }
            }
            return hit;
        }

        static float RayCircle(Vector2 from, Vector2 d, float radius)
        {
            float along = Vector2.Dot(from, d), outside = Vector2.Dot(from, from) - radius * radius;
            if (outside <= 0)
            {
                return 0;
            }
            float discriminant = along * along - outside;
            return discriminant < 0 || along > 0 ? -1 : -along - Mathf.Sqrt(discriminant);
        }

        static float RayBox(Vector2 from, Vector2 d, Vector2 half)
        {
            float near = 0, far = float.MaxValue;
            return Slab(from.x, d.x, half.x, ref near, ref far) && Slab(from.y, d.y, half.y, ref near, ref far) ? near : -1;
        }

        static bool Slab(float from, float d, float half, ref float near, ref float far)
        {
            if (d == 0)
            {
                return Mathf.Abs(from) <= half;
            }
            float t1 = (-half - from) / d, t2 = (half - from) / d;
            near = System.Math.Max(near, System.Math.Min(t1, t2));
            far = System.Math.Min(far, System.Math.Max(t1, t2));
            return near <= far;
        }
    }
}

// Stand-in for the Unity engine's 2D physics (Rigidbody2D, colliders, contacts, raycasts, layers):
// no gravity and no pushing apart; boxes are axis-aligned around the object's position.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum ForceMode2D { Force, Impulse }

    /// <summary>Mass 1; position and rotation are the transform's.</summary>
    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        Vector2? target;

        public Vector2 position
        {
            get { return transform.position; }
            set { transform.position = new Vector3(value.x, value.y, transform.position.z); }
        }

        public float rotation
        {
            get { return transform.rotation.angle; }
            set { transform.rotation.angle = value; }
        }

        /// <summary>The next physics step moves the body there; the last call in a step wins.</summary>
        public void MovePosition(Vector2 position)
        {
            target = position;
        }

        public void AddForce(Vector2 force, ForceMode2D mode = ForceMode2D.Force)
        {
            velocity += mode == ForceMode2D.Impulse ? force : force * Time.fixedDeltaTime;
        }

        internal void Step()
        {
            position = target ?? position + velocity * Time.fixedDeltaTime;
            target = null;
        }
    }

    public class Collider2D : Component
    {
        public bool isTrigger;

        internal virtual Vector2 halfSize => new Vector2(0, 0);

        internal bool Overlaps(Collider2D other)
        {
            Vector2 distance = (Vector2)transform.position - other.transform.position;
            Vector2 reach = halfSize + other.halfSize;
            return Math.Abs(distance.x) < reach.x && Math.Abs(distance.y) < reach.y;
        }

        /// <summary>How far along the ray the box is met: 0 when it holds the origin, null when missed.</summary>
        internal float? RayEntry(Vector2 origin, Vector2 direction)
        {
            Vector2 centre = transform.position;
            float enter = 0, leave = float.PositiveInfinity;
            if (!Slab(origin.x, direction.x, centre.x - halfSize.x, centre.x + halfSize.x, ref enter, ref leave)
                || !Slab(origin.y, direction.y, centre.y - halfSize.y, centre.y + halfSize.y, ref enter, ref leave))
                return null;
            return enter;
        }

        static bool Slab(float origin, float direction, float low, float high, ref float enter, ref float leave)
        {
            if (direction == 0) return origin >= low && origin <= high;
            float t1 = (low - origin) / direction, t2 = (high - origin) / direction;
            enter = Math.Max(enter, Math.Min(t1, t2));
            leave = Math.Min(leave, Math.Max(t1, t2));
            return enter <= leave;
        }
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1, 1);

        internal override Vector2 halfSize => size * 0.5f;
    }

    /// <summary>What one side of a contact is told of the other.</summary>
    public class Collision2D
    {
        public Collider2D collider;

        public GameObject gameObject => collider.gameObject;
        public Transform transform => collider.transform;
    }

    public struct RaycastHit2D
    {
        public Collider2D collider;
        public float distance;

        public static implicit operator bool(RaycastHit2D hit) => hit.collider != null;
    }

    public static class Physics2D
    {
        static readonly bool[,] ignored = new bool[32, 32];
        static HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)>();

        public static void IgnoreLayerCollision(int layer1, int layer2, bool ignore = true)
        {
            ignored[layer1, layer2] = ignored[layer2, layer1] = ignore;
        }

        /// <summary>The nearest collider on a layer in the mask that the ray meets within the distance.</summary>
        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance, int layerMask)
        {
            var hit = new RaycastHit2D();
            foreach (Collider2D collider in Colliders().Where(c => (layerMask & 1 << c.gameObject.layer) != 0))
            {
                float? along = collider.RayEntry(origin, direction.normalized);
                if (along <= distance && (hit.collider == null || along < hit.distance))
                    hit = new RaycastHit2D { collider = collider, distance = along.Value };
            }
            return hit;
        }

        /// <summary>Moves every body, then tells each pair of colliders that starts or stops to touch.</summary>
        internal static void Step()
        {
            foreach (Rigidbody2D body in EngineLoop.Live().OfType<Rigidbody2D>()) body.Step();

            List<Collider2D> colliders = Colliders();
            var now = new HashSet<(Collider2D, Collider2D)>();
            for (int i = 0; i < colliders.Count; i++)
            {
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    Collider2D a = colliders[i], b = colliders[j];
                    // Unlike Unity, which sends contact messages only when at least one of the two
                    // objects has a Rigidbody2D, this stub reports a pair of colliders even when
                    // neither does.
                    if (a.gameObject != b.gameObject && !ignored[a.gameObject.layer, b.gameObject.layer] && a.Overlaps(b))
                        now.Add((a, b));
                }
            }
            foreach ((Collider2D a, Collider2D b) in touching.Where(pair => !now.Contains(pair)))
            {
                // A trigger pair that parts gets no message here, while Unity sends
                // OnTriggerExit2D to both.
                if (a.isTrigger || b.isTrigger) continue;
                a.gameObject.SendMessage("OnCollisionExit2D", new Collision2D { collider = b });
                b.gameObject.SendMessage("OnCollisionExit2D", new Collision2D { collider = a });
            }
            foreach ((Collider2D a, Collider2D b) in now.Where(pair => !touching.Contains(pair)))
            {
                if (a.isTrigger || b.isTrigger)
                {
                    a.gameObject.SendMessage("OnTriggerEnter2D", b);
                    b.gameObject.SendMessage("OnTriggerEnter2D", a);
                }
                else
                {
                    a.gameObject.SendMessage("OnCollisionEnter2D", new Collision2D { collider = b });
                    b.gameObject.SendMessage("OnCollisionEnter2D", new Collision2D { collider = a });
                }
            }
            touching = now;
        }

        internal static void Clear()
        {
            Array.Clear(ignored);
            touching.Clear();
        }

        static List<Collider2D> Colliders() => EngineLoop.Live().OfType<Collider2D>().ToList();
    }
}

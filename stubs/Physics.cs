// Stand-in for the Unity engine's 2D physics. Nothing is simulated: bodies hold their values,
// AddForce changes a dynamic body's velocity, and Raycast answers from the boxes of enabled
// BoxCollider2Ds. Contacts are delivered by the host as messages.
using System;
using StandIn;

namespace UnityEngine
{
    public enum RigidbodyType2D { Dynamic, Kinematic, Static }
    public enum ForceMode2D { Force, Impulse }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public RigidbodyType2D bodyType = RigidbodyType2D.Dynamic;
        public float gravityScale = 1f;
        public float mass = 1f;

        public void AddForce(Vector2 force) { AddForce(force, ForceMode2D.Force); }

        /// <summary>A force acts for one physics step (0.02 s); an impulse all at once.</summary>
        public void AddForce(Vector2 force, ForceMode2D mode)
        {
            if (bodyType != RigidbodyType2D.Dynamic)
                return;
            // Velocity changes at once by force / mass times 0.02 for Force mode, so a force of 10
            // on mass 2 adds 0.1. In Unity a Force is instead accumulated and applied during the
            // next physics step.
            velocity += force / mass * (mode == ForceMode2D.Impulse ? 1f : Time.fixedDeltaTime);
        }
    }

    public class ConstantForce2D : Behaviour
    {
        public Vector2 force;
    }

    public class Collider2D : Behaviour
    {
        public bool isTrigger;
        public Vector2 offset;
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = Vector2.one;
    }

    public class PolygonCollider2D : Collider2D { }
    public class EdgeCollider2D : Collider2D { }

    public struct ContactPoint2D
    {
        public Vector2 point;
        public Vector2 normal;
    }

    public class Collision2D
    {
        public Collider2D collider;
        public Collider2D otherCollider;
        public ContactPoint2D[] contacts = new ContactPoint2D[0];

        public GameObject gameObject { get { return collider.gameObject; } }
        public Transform transform { get { return collider.transform; } }
    }

    public struct RaycastHit2D
    {
        public Collider2D collider;
        public Vector2 point;
        public float distance;

        public Transform transform { get { return collider == null ? null : collider.transform; } }
        public static implicit operator bool(RaycastHit2D hit) { return hit.collider != null; }
    }

    public static class Physics2D
    {
        public static Vector2 gravity = new Vector2(0, -9.81f);

        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance, int layerMask)
        {
            RaycastHit2D best = new RaycastHit2D();
            Vector2 d = direction.normalized;
            foreach (GameObject go in Engine.Live)
            {
                if ((layerMask & (1 << go.layer)) == 0 || !go.activeInHierarchy)
                    continue;
                foreach (Component c in go.components)
                {
                    if (!(c is BoxCollider2D box) || !box.enabled)
                        continue;
                    float t = Enter(origin, d, distance, box);
                    if (t >= 0 && (best.collider == null || t < best.distance))
                        best = new RaycastHit2D { collider = box, distance = t, point = origin + d * t };
                }
            }
            return best;
        }

        /// <summary>Where along the ray it first meets the box (0 when it starts inside), or -1.</summary>
        static float Enter(Vector2 o, Vector2 d, float distance, BoxCollider2D box)
        {
            Vector3 scale = box.transform.lossyScale;
            Vector2 centre = box.transform.position + new Vector3(box.offset.x * scale.x, box.offset.y * scale.y);
            Vector2 half = new Vector2(Math.Abs(box.size.x * scale.x) / 2, Math.Abs(box.size.y * scale.y) / 2);
            float tMin = 0, tMax = distance;
            float[] os = { o.x, o.y }, ds = { d.x, d.y }, cs = { centre.x, centre.y }, hs = { half.x, half.y };
            for (int i = 0; i < 2; i++)
            {
                if (Math.Abs(ds[i]) < 1e-8f)
                {
                    if (os[i] < cs[i] - hs[i] || os[i] > cs[i] + hs[i])
                        return -1;
                    continue;
                }
                float t1 = (cs[i] - hs[i] - os[i]) / ds[i], t2 = (cs[i] + hs[i] - os[i]) / ds[i];
                tMin = Math.Max(tMin, Math.Min(t1, t2));
                tMax = Math.Min(tMax, Math.Max(t1, t2));
                if (tMin > tMax)
                    return -1;
            }
            return tMin;
        }
    }
}

// Stand-in for Unity's 2D physics: Rigidbody2D.AddForce changes velocity (force / mass x 0.02 s), velocity moves
// the body each frame, and when two colliders start to overlap and one of them has a Rigidbody2D,
// OnTriggerEnter2D(other) is called on both objects' behaviours. Box and circle colliders are sized in local
// units times the lossy scale; a BoxCollider2D without its own size takes its RectTransform's size.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    /// <summary>
    /// Gravity is never applied here, unlike a dynamic Unity Rigidbody2D, which falls at
    /// gravityScale 1 by default. A body moves only by its velocity.
    /// </summary>
    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public float mass = 1f;

        public void AddForce(Vector2 force)
        {
            velocity += force / mass * Physics2D.FixedStep;
        }
    }

    public class Collider2D : Behaviour
    {
        public Vector2 offset;

        public Rigidbody2D attachedRigidbody
        {
            get
            {
                for (Transform t = transform; t != null; t = t.parent)
                {
                    var rb = t.GetComponent<Rigidbody2D>();
                    if (rb != null) return rb;
                }
                return null;
            }
        }

        internal Vector2 WorldCenter => transform.TransformPoint(offset);
        internal virtual Vector2 HalfExtents => Vector2.zero;
        internal virtual float Radius => -1f;
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size;

        internal override Vector2 HalfExtents
        {
            get
            {
                Vector2 s = size == Vector2.zero ? ((RectTransform)transform).sizeDelta : size;
                Vector3 scale = transform.lossyScale;
                return new Vector2(Math.Abs(s.x * scale.x) / 2, Math.Abs(s.y * scale.y) / 2);
            }
        }
    }

    public class CircleCollider2D : Collider2D
    {
        public float radius = 0.5f;

        internal override float Radius
        {
            get
            {
                Vector3 scale = transform.lossyScale;
                return radius * Math.Max(Math.Abs(scale.x), Math.Abs(scale.y));
            }
        }
    }

    public static class Physics2D
    {
        internal const float FixedStep = 0.02f;
        static readonly List<Component> s_Bodies = new List<Component>();
        static HashSet<(Collider2D, Collider2D)> s_Touching = new HashSet<(Collider2D, Collider2D)>();

        internal static void Register(Component c) => s_Bodies.Add(c);
        internal static void Forget(Component c) => s_Bodies.Remove(c);

        static bool Live(Component c) => !c.m_Destroyed && c.gameObject.activeInHierarchy && Scene.InScene(c.gameObject) && !(c is Behaviour b && !b.enabled);

        internal static void Step(float dt)
        {
            foreach (Rigidbody2D rb in s_Bodies.OfType<Rigidbody2D>().Where(Live).ToArray())
                if (rb.velocity != Vector2.zero) rb.transform.position += (Vector3)(rb.velocity * dt);

            Collider2D[] colliders = s_Bodies.OfType<Collider2D>().Where(Live).ToArray();
            var touching = new HashSet<(Collider2D, Collider2D)>();
            var entering = new List<(Collider2D, Collider2D)>();
            for (int i = 0; i < colliders.Length; i++)
                for (int j = i + 1; j < colliders.Length; j++)
                {
                    Collider2D a = colliders[i], b = colliders[j];
                    if (a.attachedRigidbody == null && b.attachedRigidbody == null) continue;
                    if (a.attachedRigidbody != null && a.attachedRigidbody == b.attachedRigidbody) continue;
                    // Unity sends OnTriggerEnter2D only when one of the colliders is a trigger.
                    // Here any new overlap counts, and only entry is reported, with no stay or
                    // exit messages.
                    if (!Overlap(a, b)) continue;
                    touching.Add((a, b));
                    if (!s_Touching.Contains((a, b))) entering.Add((a, b));
                }
            s_Touching = touching;
            foreach (var (a, b) in entering)
            {
                if (Live(a)) Send(a, b);
                if (Live(b)) Send(b, a);
            }
        }

        static void Send(Collider2D to, Collider2D other)
        {
            foreach (MonoBehaviour mb in to.gameObject.m_Components.OfType<MonoBehaviour>().ToArray())
                if (mb.isActiveAndEnabled) Scene.Call(mb, "OnTriggerEnter2D", new object[] { other });
        }

        static bool Overlap(Collider2D a, Collider2D b)
        {
            if (a.Radius >= 0 && b.Radius >= 0) return Vector2.Distance(a.WorldCenter, b.WorldCenter) <= a.Radius + b.Radius;
            if (a.Radius >= 0) return CircleBox(a, b);
            if (b.Radius >= 0) return CircleBox(b, a);
            // The two boxes are compared axis-aligned. A rotated transform turns the offset but
            // not the box itself, whereas Unity's BoxCollider2D rotates with its transform.
            Vector2 d = a.WorldCenter - b.WorldCenter, ha = a.HalfExtents, hb = b.HalfExtents;
            return Math.Abs(d.x) <= ha.x + hb.x && Math.Abs(d.y) <= ha.y + hb.y;
        }

        static bool CircleBox(Collider2D circle, Collider2D box)
        {
            Vector2 c = circle.WorldCenter, bc = box.WorldCenter, h = box.HalfExtents;
            float cx = Mathf.Clamp(c.x, bc.x - h.x, bc.x + h.x), cy = Mathf.Clamp(c.y, bc.y - h.y, bc.y + h.y);
            return Vector2.Distance(c, new Vector2(cx, cy)) <= circle.Radius;
        }
    }
}

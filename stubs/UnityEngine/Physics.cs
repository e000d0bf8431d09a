// Stand-in for the Unity engine's 2D physics (not a physics solver): bodies move by their
// velocity, dynamic ones fall and turn; overlaps send the trigger and collision messages. Bodies
// pass through each other: there is no collision response.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    /// <summary>
    /// Simulate moves the bodies, then collects each overlap of a moving body's collider with
    /// another body's collider, and keeps that set so the next step can tell new contacts from
    /// ended ones.
    /// </summary>
    public class PhysicsMaterial2D : Object
    {
        public float friction = 0.4f, bounciness;
    }

    public class Collision2D
    {
        public Collider2D collider;
        public GameObject gameObject => collider.gameObject;
    }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public float angularVelocity, mass = 1, gravityScale = 1;
        public bool isKinematic;
        Vector2 _force;
        float _torque;

        public Vector2 position
        {
            get => transform.position;
            set => transform.position = new Vector3(value.x, value.y, transform.position.z);
        }

        /// <summary>Applied over the next fixed step: Δv = F/m·dt.</summary>
        public void AddForce(Vector2 force) { _force += force; }
        public void AddTorque(float torque) { _torque += torque; }

        internal void Move(float dt)
        {
            if (!isKinematic)
            {
                velocity += (Physics2D.gravity * gravityScale + _force / mass) * dt;
                // Divides torque by mass, where Unity divides it by the body's rotational inertia.
                angularVelocity += _torque / mass * dt;
            }
            _force = Vector2.zero;
            _torque = 0;
            position += velocity * dt;
            if (angularVelocity != 0) transform.rotation = Quaternion.Euler(0, 0, transform.eulerAngles.z + angularVelocity * dt);
        }
    }

    public class Collider2D : Behaviour
    {
        public bool isTrigger;
        public PhysicsMaterial2D sharedMaterial;
        public Vector2 offset;

        public Rigidbody2D attachedRigidbody
        {
            get
            {
                for (Transform t = transform; t != null; t = t.parent)
                {
                    Rigidbody2D body = t.GetComponent<Rigidbody2D>();
                    if (body != null) return body;
                }
                return null;
            }
        }

        internal Vector2 Center => transform.TransformPoint(offset);
        internal virtual Vector2 Half => Vector2.zero;
        public Bounds bounds => new Bounds(Center, Half * 2);

        internal virtual bool Contains(Vector2 p)
        {
            Vector2 d = p - Center;
            return Math.Abs(d.x) <= Half.x && Math.Abs(d.y) <= Half.y;
        }

        internal bool Live => enabled && !destroyed && gameObject.activeInHierarchy;
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = Vector2.one;
        internal override Vector2 Half
        {
            // Ignores rotation, so a rotated box stays axis-aligned here, unlike in Unity.
            get { Vector3 s = transform.lossyScale; return new Vector2(Math.Abs(size.x * s.x), Math.Abs(size.y * s.y)) / 2; }
        }
    }

    public class CircleCollider2D : Collider2D
    {
        public float radius = 0.5f;
        internal float Radius { get { Vector3 s = transform.lossyScale; return radius * Math.Max(Math.Abs(s.x), Math.Abs(s.y)); } }
        internal override Vector2 Half => new Vector2(Radius, Radius);
        internal override bool Contains(Vector2 p) => (p - Center).x * (p - Center).x + (p - Center).y * (p - Center).y <= Radius * Radius;
    }

    public static class Physics2D
    {
        public static Vector2 gravity = new Vector2(0, -9.81f);
        static HashSet<(Collider2D, Collider2D)> _contacts = new HashSet<(Collider2D, Collider2D)>();

        /// <summary>The live collider under the point in the mask's layers; where several are, the one with the lowest z.</summary>
        public static Collider2D OverlapPoint(Vector2 point, int layerMask) => Engine.components.OfType<Collider2D>()
            .Where(c => c.Live && (layerMask & (1 << c.gameObject.layer)) != 0 && c.Contains(point))
            .OrderBy(c => c.transform.position.z).FirstOrDefault();

        static bool Overlap(Collider2D a, Collider2D b)
        {
            if (a is CircleCollider2D ca)
            {
                Vector2 c = ca.Center, d = b.Center, h = b.Half;
                if (b is CircleCollider2D cb) return (c - d).x * (c - d).x + (c - d).y * (c - d).y <= (ca.Radius + cb.Radius) * (ca.Radius + cb.Radius);
                var near = new Vector2(Mathf.Clamp(c.x, d.x - h.x, d.x + h.x), Mathf.Clamp(c.y, d.y - h.y, d.y + h.y));
                return (near - c).x * (near - c).x + (near - c).y * (near - c).y <= ca.Radius * ca.Radius;
            }
            if (b is CircleCollider2D) return Overlap(b, a);
            Vector2 delta = a.Center - b.Center;
            return Math.Abs(delta.x) <= a.Half.x + b.Half.x && Math.Abs(delta.y) <= a.Half.y + b.Half.y;
        }

        /// <summary>One fixed step: move the bodies, then send exits and enters for overlaps that ended or began.</summary>
        internal static void Simulate(float dt)
        {
            List<Rigidbody2D> bodies = Engine.components.OfType<Rigidbody2D>().Where(b => !b.destroyed && b.gameObject.activeInHierarchy).ToList();
            foreach (Rigidbody2D body in bodies) body.Move(dt);
            List<Collider2D> colliders = Engine.components.OfType<Collider2D>().Where(c => c.Live).ToList();
            var now = new HashSet<(Collider2D, Collider2D)>();
            foreach (Rigidbody2D body in bodies.Where(b => !b.isKinematic))
            {
                foreach (Collider2D own in colliders.Where(c => c.attachedRigidbody == body))
                {
                    foreach (Collider2D other in colliders.Where(c => c.attachedRigidbody != body && Overlap(own, c))) now.Add((own, other));
                }
            }
            var exits = _contacts.Where(p => !now.Contains(p) && p.Item1.Live && p.Item2.Live && (p.Item1.isTrigger || p.Item2.isTrigger)).ToList();
            var enters = now.Where(p => !_contacts.Contains(p)).ToList();
            _contacts = now;
            // Only enters and trigger exits are sent: OnCollisionExit2D and the Stay messages,
            // which Unity also sends, never come from this stub.
            foreach (var (a, b) in exits) Send(a, b, "OnTriggerExit2D");
            foreach (var (a, b) in enters) Send(a, b, a.isTrigger || b.isTrigger ? "OnTriggerEnter2D" : "OnCollisionEnter2D");
        }

        static void Send(Collider2D a, Collider2D b, string message)
        {
            bool collision = message == "OnCollisionEnter2D";
            a.gameObject.SendMessage(message, collision ? new Collision2D { collider = b } : b, SendMessageOptions.DontRequireReceiver);
            b.gameObject.SendMessage(message, collision ? new Collision2D { collider = a } : a, SendMessageOptions.DontRequireReceiver);
        }
    }
}

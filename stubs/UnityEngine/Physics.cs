// Stand-in for Unity's physics: rays and trigger overlaps on BoxColliders (a box of size around the
// object's position plus center, turned with the object), with real ray and box maths. Mesh and
// capsule colliders and Rigidbody only hold their flags; nothing moves by physics.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Collider : Component
    {
        public bool enabled { get; set; } = true;
        public bool isTrigger;
    }

    public class BoxCollider : Collider
    {
        public Vector3 center;
        public Vector3 size = new Vector3(1, 1, 1);

        internal Vector3 Center => transform.position + transform.rotation * center;
        internal Vector3[] Axes => new[] { transform.rotation * Vector3.right, transform.rotation * Vector3.up, transform.rotation * Vector3.forward };
        internal float[] Half => new[] { Math.Abs(size.x) / 2, Math.Abs(size.y) / 2, Math.Abs(size.z) / 2 };
    }

    public class CapsuleCollider : Collider { }

    public class MeshCollider : Collider
    {
        public bool convex;
    }

    public class Rigidbody : Component
    {
        public bool useGravity = true;
        public bool isKinematic;
    }

    public struct RaycastHit
    {
        public Collider collider { get; internal set; }
        public Vector3 point { get; internal set; }
        public override string ToString() => collider is null ? "none" : collider.name + " at " + point;
    }

    public static class Physics
    {
        const int IgnoreRaycast = 2;
        internal static readonly Dictionary<(int, int), (BoxCollider, BoxCollider)> touching = new Dictionary<(int, int), (BoxCollider, BoxCollider)>();

        /// <summary>
        /// Only BoxColliders are gathered here, so rays and trigger checks pass straight through
        /// capsule and mesh colliders, which Unity's physics would hit.
        /// </summary>
        static List<BoxCollider> Boxes() => Engine.Live.Where(g => g.activeInHierarchy)
            .SelectMany(g => g.components.OfType<BoxCollider>()).Where(b => b.enabled && !b.destroyed).ToList();

        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo) =>
            Raycast(origin, direction, out hitInfo, float.PositiveInfinity);

        /// <summary>The nearest box the ray meets within maxDistance, skipping layer 2 (Ignore Raycast)
        /// and boxes that the ray starts inside.</summary>
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance)
        {
            hitInfo = default;
            var dir = direction.normalized;
            float best = maxDistance;
            foreach (var box in Boxes().Where(b => b.gameObject.layer != IgnoreRaycast))
            {
                if (Enter(box, origin, dir, out float t) && t <= best)
                {
                    best = t;
                    hitInfo = new RaycastHit { collider = box, point = origin + dir * t };
                }
            }
            return !(hitInfo.collider is null);
        }

        static bool Enter(BoxCollider box, Vector3 origin, Vector3 dir, out float t)
        {
            var axes = box.Axes; var half = box.Half; var p = origin - box.Center;
            float near = float.NegativeInfinity, far = float.PositiveInfinity;
            bool inside = true;
            t = 0;
            for (int i = 0; i < 3; i++)
            {
                float pe = Vector3.Dot(p, axes[i]), de = Vector3.Dot(dir, axes[i]);
                if (Math.Abs(pe) >= half[i]) inside = false;
                if (Math.Abs(de) < 1e-9f)
                {
                    if (Math.Abs(pe) > half[i]) return false;
                    continue;
                }
                float t1 = (-half[i] - pe) / de, t2 = (half[i] - pe) / de;
                near = Math.Max(near, Math.Min(t1, t2));
                far = Math.Min(far, Math.Max(t1, t2));
            }
            t = near;
            return !inside && near <= far && near >= 0;
        }

        /// <summary>Two boxes overlap when no axis separates them (boxes that only touch do not).</summary>
        static bool Overlap(BoxCollider a, BoxCollider b)
        {
            var d = b.Center - a.Center;
            Vector3[] ua = a.Axes, ub = b.Axes;
            float[] ea = a.Half, eb = b.Half;
            if (d.magnitude > new Vector3(ea[0], ea[1], ea[2]).magnitude + new Vector3(eb[0], eb[1], eb[2]).magnitude) return false;
            var axes = ua.Concat(ub).Concat(ua.SelectMany(x => ub.Select(y => Vector3.Cross(x, y))));
            foreach (var axis in axes.Where(x => x.magnitude > 1e-4f).Select(x => x.normalized))
            {
                float ra = 0, rb = 0;
                for (int i = 0; i < 3; i++) { ra += ea[i] * Math.Abs(Vector3.Dot(ua[i], axis)); rb += eb[i] * Math.Abs(Vector3.Dot(ub[i], axis)); }
                if (Math.Abs(Vector3.Dot(d, axis)) >= ra + rb - 1e-4f) return false;
            }
            return true;
        }

        /// <summary>A physics step: boxes that overlap, one of them a trigger, get OnTriggerEnter
        /// once, OnTriggerStay while they overlap and OnTriggerExit when they part.</summary>
        internal static void Triggers()
        {
            var boxes = Boxes();
            var now = new Dictionary<(int, int), (BoxCollider, BoxCollider)>();
            // A pair counts here with no Rigidbody on either object, while Unity sends trigger
            // messages only when at least one of the two has a Rigidbody.
            for (int i = 0; i < boxes.Count; i++)
                for (int j = i + 1; j < boxes.Count; j++)
                    if ((boxes[i].isTrigger || boxes[j].isTrigger) && boxes[i].gameObject != boxes[j].gameObject && Overlap(boxes[i], boxes[j]))
                        now[(boxes[i].GetInstanceID(), boxes[j].GetInstanceID())] = (boxes[i], boxes[j]);
            foreach (var key in touching.Keys.Where(k => !now.ContainsKey(k)).ToList())
            {
                var (a, b) = touching[key];
                touching.Remove(key);
                Tell(a, b, "OnTriggerExit");
                Tell(b, a, "OnTriggerExit");
            }
            foreach (var pair in now)
            {
                string message = touching.ContainsKey(pair.Key) ? "OnTriggerStay" : "OnTriggerEnter";
                touching[pair.Key] = pair.Value;
                Tell(pair.Value.Item1, pair.Value.Item2, message);
                Tell(pair.Value.Item2, pair.Value.Item1, message);
            }
        }

        static void Tell(BoxCollider to, BoxCollider other, string message)
        {
            if (!to || !to.gameObject.activeInHierarchy) return;
            foreach (var b in to.gameObject.components.OfType<MonoBehaviour>().ToList()) Engine.Call(b, message, other);
        }
    }
}

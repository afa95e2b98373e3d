// The Unity engine's stand-in (see ../shared/unity-standin.md): 2D bodies and trigger colliders.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        internal Vector2? target;

        public Vector2 position
        {
            get => transform.position;
            set => transform.position = new Vector3(value.x, value.y, transform.position.z);
        }

        /// <summary>The body moves to that point in this frame's physics step.</summary>
        public void MovePosition(Vector2 position)
        {
            target = position;
        }
    }

    public class Collider2D : Behaviour
    {
        /// <summary>The collider's box in the world: its centre and half its extent on each axis.</summary>
        internal virtual bool Box(out Vector2 centre, out Vector2 half)
        {
            centre = transform.position;
            half = new Vector2(0f, 0f);
            return false;
        }
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1f, 1f);
        public Vector2 offset;

        internal override bool Box(out Vector2 centre, out Vector2 half)
        {
            Vector3 scale = transform.localScale;
            float sx = Math.Abs(scale.x), sy = Math.Abs(scale.y);
            centre = new Vector2(transform.position.x + offset.x * sx, transform.position.y + offset.y * sy);
            half = new Vector2(size.x * sx / 2f, size.y * sy / 2f);
            return true;
        }
    }

    public static class Physics2D
    {
        internal static readonly HashSet<(int, int)> ignored = new HashSet<(int, int)>();

        /// <summary>Objects on these two layers no longer meet (or meet again with ignore false).</summary>
        public static void IgnoreLayerCollision(int layer1, int layer2, bool ignore = true)
        {
            var pair = (Math.Min(layer1, layer2), Math.Max(layer1, layer2));
            if (ignore)
            {
                ignored.Add(pair);
            }
            else
            {
                ignored.Remove(pair);
            }
        }

        internal static bool Meet(Collider2D a, Collider2D b)
        {
            int la = a.gameObject.layer, lb = b.gameObject.layer;
            if (ignored.Contains((Math.Min(la, lb), Math.Max(la, lb))))
            {
                return false;
            }
            if (!a.Box(out Vector2 ca, out Vector2 ha) || !b.Box(out Vector2 cb, out Vector2 hb))
            {
                return false;
            }
            return Math.Abs(ca.x - cb.x) < ha.x + hb.x && Math.Abs(ca.y - cb.y) < ha.y + hb.y;
        }
    }
}

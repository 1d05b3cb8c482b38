// Engine stand-in: 2D colliders, layer masks, circle overlap queries and trigger contacts.
using System.Collections.Generic;

namespace UnityEngine
{
    public struct LayerMask
    {
        static readonly string[] names = { "WallLayer", "SnakeHeadLayer", "SnakeBodyLayer", "CandyLayer", "LargeCandyLayer", "PowerUpsLayer" };

        public int value;

        /// <summary>The six layers of the game's project settings sit at 8 to 13; an unknown name gives -1.</summary>
        public static int NameToLayer(string layerName)
        {
            int index = System.Array.IndexOf(names, layerName);
            return index < 0 ? -1 : index + 8;
        }

        public static implicit operator int(LayerMask mask) { return mask.value; }
        public static implicit operator LayerMask(int value) { return new LayerMask { value = value }; }
    }

    public abstract class Collider2D : Behaviour
    {
        public bool isTrigger;
        public Vector2 offset;

        protected Collider2D()
        {
            Physics2D.all.Add(this);
        }

        internal Vector2 Center { get { return (Vector2)transform.position + offset; } }

        /// <summary>True when the collider reaches within the given distance of a point.</summary>
        internal abstract bool Overlaps(Vector2 point, float radius);

        /// <summary>Half the width and height of its bounds, for the broad phase.</summary>
        internal abstract Vector2 Extents { get; }

        internal bool Overlaps(Collider2D other)
        {
            CircleCollider2D circle = other as CircleCollider2D;
            if (circle != null)
                return Overlaps(circle.Center, circle.WorldRadius);
            BoxCollider2D box = (BoxCollider2D)other;
            if (this is BoxCollider2D)
            {
                // Boxes are compared as axis-aligned rectangles, so rotation is ignored. Unity
                // turns the box with its transform.
                Vector2 a = Extents, b = box.Extents, d = Center - box.Center;
                return Mathf.Abs(d.x) <= a.x + b.x && Mathf.Abs(d.y) <= a.y + b.y;
            }
            return box.Overlaps(this);
        }

        internal bool Live { get { return !destroyed && enabled && gameObject.inScene && gameObject.activeInHierarchy; } }
    }

    public class CircleCollider2D : Collider2D
    {
        public float radius = 0.5f;

        internal override void OnAdded()
        {
            if (gameObject.placeholder)
                radius = Assets.SpriteSize(gameObject).x / 2f;
        }

        internal float WorldRadius
        {
            get
            {
                Vector3 s = transform.lossyScale;
                return radius * Mathf.Max(Mathf.Abs(s.x), Mathf.Abs(s.y));
            }
        }

        internal override Vector2 Extents { get { return new Vector2(WorldRadius, WorldRadius); } }

        internal override bool Overlaps(Vector2 point, float distance)
        {
            float reach = WorldRadius + distance;
            return (Center - point).sqrMagnitude <= reach * reach;
        }
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = Vector2.zero;

        internal override void OnAdded()
        {
            if (gameObject.placeholder)
                size = Assets.SpriteSize(gameObject);
        }

        internal override Vector2 Extents
        {
            get
            {
                Vector3 s = transform.lossyScale;
                return new Vector2(size.x * Mathf.Abs(s.x) / 2f, size.y * Mathf.Abs(s.y) / 2f);
            }
        }

        internal override bool Overlaps(Vector2 point, float distance)
        {
            Vector2 e = Extents, d = point - Center;
            float dx = Mathf.Max(Mathf.Abs(d.x) - e.x, 0f);
            float dy = Mathf.Max(Mathf.Abs(d.y) - e.y, 0f);
            return dx * dx + dy * dy <= distance * distance;
        }
    }

    public static class Physics2D
    {
        const float Cell = 256f;
        static HashSet<KeyValuePair<Collider2D, Collider2D>> touching = new HashSet<KeyValuePair<Collider2D, Collider2D>>();
        internal static readonly List<Collider2D> all = new List<Collider2D>();

        static List<Collider2D> LiveColliders(int layerMask)
        {
            all.RemoveAll(c => c.destroyed);
            return all.FindAll(c => (layerMask & (1 << c.gameObject.layer)) != 0 && c.Live);
        }

        public static Collider2D[] OverlapCircleAll(Vector2 point, float radius, int layerMask)
        {
            return LiveColliders(layerMask).FindAll(c => c.Overlaps(point, radius)).ToArray();
        }

        public static int OverlapCircleNonAlloc(Vector2 point, float radius, Collider2D[] results, int layerMask)
        {
            int count = 0;
            foreach (Collider2D c in LiveColliders(layerMask))
                if (count < results.Length && c.Overlaps(point, radius))
                    results[count++] = c;
            return count;
        }

        /// <summary>Sends OnTriggerEnter2D to both objects of each pair of colliders that began to overlap in this frame.</summary>
        internal static void SendTriggers()
        {
            Dictionary<long, List<Collider2D>> cells = new Dictionary<long, List<Collider2D>>();
            HashSet<KeyValuePair<Collider2D, Collider2D>> now = new HashSet<KeyValuePair<Collider2D, Collider2D>>();
            List<KeyValuePair<Collider2D, Collider2D>> entered = new List<KeyValuePair<Collider2D, Collider2D>>();
            foreach (Collider2D c in LiveColliders(~0))
            {
                Vector2 center = c.Center, e = c.Extents;
                for (long x = (long)System.Math.Floor((center.x - e.x) / Cell); x <= (long)System.Math.Floor((center.x + e.x) / Cell); x++)
                {
                    for (long y = (long)System.Math.Floor((center.y - e.y) / Cell); y <= (long)System.Math.Floor((center.y + e.y) / Cell); y++)
                    {
                        List<Collider2D> cell;
                        if (!cells.TryGetValue(x * 1000003 + y, out cell))
                            cells[x * 1000003 + y] = cell = new List<Collider2D>();
                        foreach (Collider2D other in cell)
                        {
                            // Unity sends trigger messages only when one collider of the pair is a
                            // trigger and a Rigidbody2D is involved. This stub checks neither, so
                            // any overlapping pair on different objects counts as entered.
                            if (other.gameObject == c.gameObject || !c.Overlaps(other))
                                continue;
                            KeyValuePair<Collider2D, Collider2D> pair = new KeyValuePair<Collider2D, Collider2D>(other, c);
                            if (now.Add(pair) && !touching.Contains(pair))
                                entered.Add(pair);
                        }
                        cell.Add(c);
                    }
                }
            }
            touching = now;
            foreach (KeyValuePair<Collider2D, Collider2D> pair in entered)
            {
                Notify(pair.Key, pair.Value);
                Notify(pair.Value, pair.Key);
            }
        }

        static void Notify(Collider2D self, Collider2D other)
        {
            if (!self.Live || !other.Live)
                return;
            // Unity also sends trigger messages to disabled MonoBehaviours. This stub skips them.
            foreach (Component c in new List<Component>(self.gameObject.components))
                if (c is MonoBehaviour && ((MonoBehaviour)c).enabled && !c.destroyed)
                    EngineLoop.Send(c, "OnTriggerEnter2D", other);
        }

        internal static void Clear()
        {
            touching.Clear();
            all.Clear();
        }
    }
}

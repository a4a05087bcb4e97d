// Stand-in for Unity's 2D physics in plain form: colliders are boxes around their outline, two
// colliders of different objects whose boxes overlap are in contact, and picks take the newest.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public abstract class Collider2D : Behaviour
    {
        internal abstract IEnumerable<Vector2> Outline();

        /// <summary>The box around the outline, placed and turned with the object.</summary>
        public Bounds bounds
        {
            get
            {
                var points = Outline().Select(p => (Vector2)(transform.position + transform.rotation * p)).ToList();
                var min = new Vector2(points.Min(p => p.x), points.Min(p => p.y));
                var max = new Vector2(points.Max(p => p.x), points.Max(p => p.y));
                return new Bounds((min + max) / 2, max - min);
            }
        }
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 offset;
        public Vector2 size = Vector2.one;

        internal override IEnumerable<Vector2> Outline()
        {
            var half = size / 2;
            yield return offset - half;
            yield return offset + half;
            yield return offset + new Vector2(half.x, -half.y);
            yield return offset + new Vector2(-half.x, half.y);
        }
    }

    public class PolygonCollider2D : Collider2D
    {
        [SerializeField] private List<Vector2> path = new List<Vector2> { new Vector2(-0.5f, -0.5f), new Vector2(0.5f, 0.5f) };

        /// <summary>
        /// The index is ignored here and the points replace the only path; Unity sets the path at
        /// that index.
        /// </summary>
        public void SetPath(int index, List<Vector2> points) => path = new List<Vector2>(points);
        internal override IEnumerable<Vector2> Outline() => path;
    }

    public class Collision2D
    {
        /// <summary>The other side's collider.</summary>
        public Collider2D collider { get; internal set; }
        public GameObject gameObject => collider.gameObject;
    }

    public struct LayerMask
    {
        public int value;
        public static implicit operator int(LayerMask mask) => mask.value;
        public static implicit operator LayerMask(int value) => new LayerMask { value = value };
    }

    public struct RaycastHit2D
    {
        public Collider2D collider { get; internal set; }
        public Transform transform => collider?.transform;
        public static implicit operator bool(RaycastHit2D hit) => hit.collider != null;
    }

    public static class Physics2D
    {
        internal static HashSet<(Collider2D, Collider2D)> contacts = new HashSet<(Collider2D, Collider2D)>();

        /// <summary>Only a zero direction is known here: a pick at the origin among the masked layers.</summary>
        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance, int layerMask)
            => new RaycastHit2D { collider = Pick(origin, layerMask) };

        /// <summary>
        /// Every layer counts here, the Ignore Raycast layer too; Unity's default mask leaves that
        /// layer out.
        /// </summary>
        public static Collider2D OverlapPoint(Vector2 point) => Pick(point, ~0);

        private static Collider2D Pick(Vector2 point, int layerMask) => Object.FindObjectsOfType<Collider2D>()
            .LastOrDefault(c => c.enabled && (layerMask & (1 << c.gameObject.layer)) != 0 && c.bounds.Contains(point));

        /// <summary>Sends OnCollisionEnter2D, OnCollisionStay2D and OnCollisionExit2D to both sides.</summary>
        internal static void Step()
        {
            var colliders = Object.FindObjectsOfType<Collider2D>().Where(c => c.enabled).ToList();
            var touching = new HashSet<(Collider2D, Collider2D)>();
            for (int i = 0; i < colliders.Count; i++)
                for (int j = i + 1; j < colliders.Count; j++)
                    if (colliders[i].gameObject != colliders[j].gameObject && colliders[i].bounds.Intersects(colliders[j].bounds))
                        touching.Add((colliders[i], colliders[j]));
            foreach (var pair in touching) Send(pair, contacts.Contains(pair) ? "OnCollisionStay2D" : "OnCollisionEnter2D");
            foreach (var pair in contacts.Where(p => !touching.Contains(p)).ToList()) Send(pair, "OnCollisionExit2D");
            contacts = touching;
        }

        private static void Send((Collider2D a, Collider2D b) pair, string message)
        {
            if (pair.a) Engine.SendAll(pair.a.gameObject, message, new Collision2D { collider = pair.b });
            if (pair.b) Engine.SendAll(pair.b.gameObject, message, new Collision2D { collider = pair.a });
        }
    }
}

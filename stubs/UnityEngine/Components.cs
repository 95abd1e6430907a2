// Stand-in for Unity's built-in components and assets (colliders and Physics queries, audio, sprites, text assets,
// the navigation agent): the Unity engine is not available here.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Collider : Behaviour
    {
        public bool isTrigger { get; set; }

        /// <summary>The world-space box around the collider.</summary>
        public Bounds bounds
        {
            get
            {
                Vector3[] corners = LocalCorners().Select(transform.TransformPoint).ToArray();
                Vector3 min = corners.Aggregate(Vector3.Min);
                Vector3 max = corners.Aggregate(Vector3.Max);
                return new Bounds((min + max) / 2, max - min);
            }
        }

        internal virtual IEnumerable<Vector3> LocalCorners() => Box(Vector3.zero, Vector3.zero);

        protected static IEnumerable<Vector3> Box(Vector3 center, Vector3 size)
        {
            Vector3 e = size / 2;
            for (int i = 0; i < 8; i++)
            {
                yield return center + new Vector3((i & 1) == 0 ? -e.x : e.x, (i & 2) == 0 ? -e.y : e.y, (i & 4) == 0 ? -e.z : e.z);
            }
        }
    }

    public class SphereCollider : Collider
    {
        public float radius { get; set; } = 0.5f;
        public Vector3 center { get; set; }

        /// <summary>A sphere keeps its round shape: the world radius follows the largest scale axis.</summary>
        internal override IEnumerable<Vector3> LocalCorners()
        {
            Vector3 s = transform.lossyScale;
            float largest = Mathf.Max(Mathf.Abs(s.x), Mathf.Max(Mathf.Abs(s.y), Mathf.Abs(s.z)));
            float d = radius * 2 * largest;
            Vector3 local = new Vector3(d / NonZero(s.x), d / NonZero(s.y), d / NonZero(s.z));
            return Box(center, local);
        }

        private static float NonZero(float v) => Mathf.Abs(v) < 1e-6f ? 1e-6f : Mathf.Abs(v);
    }

    public class BoxCollider : Collider
    {
        public Vector3 size { get; set; } = Vector3.one;
        public Vector3 center { get; set; }

        internal override IEnumerable<Vector3> LocalCorners() => Box(center, size);
    }

    public static class Physics
    {
        /// <summary>Every enabled collider on an active object whose bounds reach into the sphere.</summary>
        public static Collider[] OverlapSphere(Vector3 position, float radius)
        {
            return Host.colliders.Where(c => c.enabled && c.gameObject.activeInHierarchy).Where(c =>
            {
                Bounds b = c.bounds;
                Vector3 nearest = Vector3.Max(b.min, Vector3.Min(position, b.max));
                return (nearest - position).sqrMagnitude <= radius * radius;
            }).ToArray();
        }
    }

    public class AudioClip : Object
    {
    }

    public class Sprite : Object
    {
    }

    public class TextAsset : Object
    {
        public string text { get; internal set; }
    }

    /// <summary>There is no sound device: a source keeps what it plays, its volume, pitch and loop.</summary>
    public class AudioSource : Behaviour
    {
        public AudioClip clip { get; set; }
        public float volume { get; set; } = 1;
        public float pitch { get; set; } = 1;
        public bool loop { get; set; }
        public bool isPlaying { get; private set; }

        public void Play() => isPlaying = clip != null;
        public void Stop() => isPlaying = false;
    }

    public class SpriteRenderer : Behaviour
    {
        public Sprite sprite { get; set; }
        public Color color { get; set; } = Color.white;
    }
}

namespace UnityEngine.AI
{
    public enum ObstacleAvoidanceType
    {
        NoObstacleAvoidance,
        LowQualityObstacleAvoidance,
        HighQualityObstacleAvoidance
    }

    /// <summary>There is no baked navigation mesh: Move shifts the agent's object by the offset.</summary>
    public class NavMeshAgent : Behaviour
    {
        public float speed { get; set; } = 3.5f;
        public ObstacleAvoidanceType obstacleAvoidanceType { get; set; } = ObstacleAvoidanceType.HighQualityObstacleAvoidance;

        public void Move(Vector3 offset) => transform.position += offset;
    }
}

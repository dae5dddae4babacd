// A plain stand-in for the Unity engine, not the engine: the camera, 2D physics queries, and plain
// renderers, sound and UI that keep the state the game's scripts set, for the host to show.
using System;
using System.Linq;

namespace UnityEngine
{
    /// <summary>Screen units are world units here.</summary>
    public class Camera : Behaviour
    {
        public Rect rect = new Rect(0, 0, 1, 1);

        public static Camera main => Engine.scene.Where(o => o.activeSelf).Select(o => o.GetComponent<Camera>()).FirstOrDefault(c => c != null);

        public Vector3 WorldToScreenPoint(Vector3 position) => position;
        public Vector3 ScreenToWorldPoint(Vector3 position) => position;

        public override string ToString() => $"rect={rect}";
    }

    public class Collider2D : Behaviour { }

    /// <summary>A box of that size, centred on its object; its layer is its object's.</summary>
    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1, 1);
    }

    /// <summary>Keeps its velocity as set: no simulation moves bodies here.</summary>
    public class Rigidbody2D : Component
    {
        public Vector2 velocity;

        public override string ToString() => $"velocity={velocity}";
    }

    public class Collision2D
    {
        public GameObject gameObject;
    }

    public struct RaycastHit2D
    {
        public Collider2D collider;
        public Vector2 centroid;
    }

    public static class Physics2D
    {
        /// <summary>With a zero direction, the collider that holds the point.</summary>
        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction) =>
            CircleCast(origin, 0, direction, Mathf.Infinity, ~0);

        /// <summary>
        /// The nearest box, of a layer in the mask, that a circle of that radius meets moving from
        /// origin along direction; centroid is the circle's centre at contact.
        /// </summary>
        public static RaycastHit2D CircleCast(Vector2 origin, float radius, Vector2 direction, float distance, int layerMask)
        {
            float length = (float)Math.Sqrt(direction.x * direction.x + direction.y * direction.y);
            Vector2 d = length > 0 ? new Vector2(direction.x / length, direction.y / length) : Vector2.zero;
            RaycastHit2D hit = new RaycastHit2D();
            float nearest = distance;
            foreach (BoxCollider2D box in Engine.scene.Where(o => o.activeSelf && (layerMask >> o.layer & 1) != 0)
                .SelectMany(o => o.GetComponents<BoxCollider2D>()).Where(b => b.enabled))
            {
                float t = Contact(box, origin, d, radius);
                if (t <= nearest && !float.IsPositiveInfinity(t))
                {
                    nearest = t;
                    hit = new RaycastHit2D { collider = box, centroid = new Vector2(origin.x + d.x * t, origin.y + d.y * t) };
                }
            }
            return hit;
        }

        /// <summary>How far the centre moves before the circle meets the box; infinity if never.</summary>
        static float Contact(BoxCollider2D box, Vector2 origin, Vector2 d, float r)
        {
            Vector3 c = box.transform.position;
            float hx = box.size.x / 2, hy = box.size.y / 2, px = origin.x - c.x, py = origin.y - c.y;
            float t0 = 0, t1 = float.PositiveInfinity;
            // First the box grown by the radius on each side ...
            if (!Slab(px, d.x, hx + r, ref t0, ref t1) || !Slab(py, d.y, hy + r, ref t0, ref t1))
                return float.PositiveInfinity;
            float x = px + d.x * t0, y = py + d.y * t0;
            if (Math.Abs(x) <= hx || Math.Abs(y) <= hy)
                return t0;
            // ... whose corners are round: there the circle meets the box's corner.
            float ox = px - Math.Sign(x) * hx, oy = py - Math.Sign(y) * hy;
            float b = ox * d.x + oy * d.y, q = ox * ox + oy * oy - r * r, disc = b * b - q;
            if (q <= 0) return 0;
            return disc < 0 || b > 0 ? float.PositiveInfinity : -b - (float)Math.Sqrt(disc);
        }

        static bool Slab(float p, float d, float h, ref float t0, ref float t1)
        {
            if (d == 0) return Math.Abs(p) <= h;
            float a = (-h - p) / d, b = (h - p) / d;
            t0 = Math.Max(t0, Math.Min(a, b));
            t1 = Math.Min(t1, Math.Max(a, b));
            return t0 <= t1;
        }
    }

    public class Renderer : Component
    {
        public bool enabled = true;
        public string sortingLayerName;
        public int sortingOrder;
    }

    public class LineRenderer : Renderer
    {
        public bool useWorldSpace;
        public float startWidth, endWidth;
        public Vector3[] points = new Vector3[2];

        public void SetPosition(int index, Vector3 position) => points[index] = position;

        public override string ToString() => $"enabled={enabled} points={string.Join(" ", points)}";
    }

    /// <summary>A sprite is a size, set by the host, and a colour.</summary>
    public class SpriteRenderer : Renderer
    {
        public Color color = Color.white;
        public Vector2 size = new Vector2(1, 1);

        public Bounds bounds => new Bounds(transform.position, size);

        public override string ToString() => $"color={color}";
    }

    public class Animator : Behaviour
    {
        public string state;

        public void Play(string stateName) => state = stateName;
        public void Rebind() => state = null;

        public override string ToString() => $"state={state}";
    }

    public class AudioClip : Object { }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool isPlaying, paused;

        public void Play() { isPlaying = true; paused = false; }
        public void Stop() { isPlaying = false; paused = false; }
        public void Pause() => paused = isPlaying;
        public void UnPause() => paused = false;

        public override string ToString() => $"clip={clip?.name} playing={isPlaying} paused={paused}";
    }

    public class Material : Object { }

    public class ParticleSystem : Component
    {
        public bool isPlaying;

        public void Play() => isPlaying = true;

        public override string ToString() => $"playing={isPlaying}";
    }

    /// <summary>On or off screen by its transform's position, as the game's scripts move it.</summary>
    public class Canvas : Behaviour { }
}

namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text;
        public Color color = Color.white;

        public override string ToString() => $"text={text} color={color}";
    }

    public class RawImage : Behaviour
    {
        public Color color = Color.white;

        public override string ToString() => $"color={color}";
    }

    public class GraphicRaycaster : Behaviour { }
}

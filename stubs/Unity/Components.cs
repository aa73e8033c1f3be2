// Stand-in for Unity's built-in components (not Unity's code): an orthographic Camera, raycasts
// against BoxColliders, plain 2D colliders and bodies, sprites, TextMesh, audio (no sound device)
// and blank placeholder assets.
using System.Collections.Generic;
using StandIn;

namespace UnityEngine
{
    public class Sprite : Object { }
    /// <summary>
    /// Every clip lasts 1 second in this stub, whatever its asset; in Unity, length is the clip's
    /// real duration.
    /// </summary>
    public class AudioClip : Object { public float length = 1f; }

    public class Renderer : Component
    {
        [SerializeField] bool m_Enabled = true;
        public bool enabled { get { return m_Enabled; } set { m_Enabled = value; } }
    }
    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
        public Color color = Color.white;
    }
    public class TextMesh : Component
    {
        public string text = string.Empty;
        public Color color = Color.white;
    }
    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool loop, playOnAwake = true;
        public bool isPlaying { get; private set; }
        /// <summary>
        /// No sound is played here: the stub only marks the source as playing and prints the clip's
        /// name.
        /// </summary>
        public void Play()
        {
            isPlaying = true;
            System.Console.WriteLine("sound: " + (clip == null ? "none" : clip.name));
        }
        internal void Wake() { if (playOnAwake && enabled && !isPlaying) Play(); }
        public void Stop() { isPlaying = false; }
    }
    public class Canvas : Behaviour { }

    public class Camera : Behaviour
    {
        public float orthographicSize = 5f;
        /// <summary>
        /// Any Camera in the scene counts here, whatever its tag or enabled state; Unity gives the
        /// first enabled camera tagged MainCamera.
        /// </summary>
        public static Camera main { get { return Object.FindObjectOfType<Camera>(); } }

        float HalfWidth { get { return orthographicSize * Screen.width / Screen.height; } }
        public Vector3 WorldToScreenPoint(Vector3 p)
        {
            Vector3 c = transform.position;
            return new Vector3((p.x - c.x) / HalfWidth * Screen.width / 2f + Screen.width / 2f,
                               (p.y - c.y) / orthographicSize * Screen.height / 2f + Screen.height / 2f, p.z - c.z);
        }
        public Vector3 ScreenToWorldPoint(Vector3 s)
        {
            Vector3 c = transform.position;
            return new Vector3(c.x + (s.x - Screen.width / 2f) / (Screen.width / 2f) * HalfWidth,
                               c.y + (s.y - Screen.height / 2f) / (Screen.height / 2f) * orthographicSize, c.z + s.z);
        }
        public Vector3 ViewportToWorldPoint(Vector3 v)
        {
            return ScreenToWorldPoint(new Vector3(v.x * Screen.width, v.y * Screen.height, v.z));
        }
        public Ray ScreenPointToRay(Vector3 s)
        {
            return new Ray(ScreenToWorldPoint(new Vector3(s.x, s.y, 0)), new Vector3(0, 0, 1));
        }
    }

    public struct Ray
    {
        public Vector3 origin, direction;
        /// <summary>
        /// The direction is stored as given; Unity's Ray constructor normalizes it.
        /// </summary>
        public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction; }
    }
    public struct RaycastHit
    {
        public Collider collider;
        public Vector3 point;
        public float distance;
        public Transform transform { get { return collider == null ? null : collider.transform; } }
    }

    public class Collider : Component
    {
        [SerializeField] bool m_Enabled = true;
        public bool enabled { get { return m_Enabled; } set { m_Enabled = value; } }
        public bool isTrigger;
    }
    public class BoxCollider : Collider
    {
        public Vector3 center;
        public Vector3 size = Vector3.one;
    }

    public static class Physics
    {
        // The nearest enabled BoxCollider, on an active object, whose box lies under the ray's point.
        public static bool Raycast(Ray ray, out RaycastHit hit, float maxDistance)
        {
            hit = new RaycastHit();
            float best = float.MaxValue;
            foreach (GameObject g in Engine.SceneObjects())
            {
                if (!g.activeInHierarchy) continue;
                foreach (Component c in g.components)
                {
                    BoxCollider b = c as BoxCollider;
                    if (b == null || !b.enabled) continue;
                    Vector3 s = b.transform.lossyScale, p = b.transform.position;
                    Vector3 mid = new Vector3(p.x + b.center.x * s.x, p.y + b.center.y * s.y, p.z + b.center.z * s.z);
                    float hw = Mathf.Abs(b.size.x * s.x) / 2f, hh = Mathf.Abs(b.size.y * s.y) / 2f;
                    float d = mid.z - ray.origin.z;
                    if (Mathf.Abs(ray.origin.x - mid.x) > hw || Mathf.Abs(ray.origin.y - mid.y) > hh) continue;
                    if (d < 0 || d > maxDistance || d >= best) continue;
                    best = d;
                    hit.collider = b;
                    hit.distance = d;
                    hit.point = new Vector3(ray.origin.x, ray.origin.y, mid.z);
                }
            }
            return hit.collider != null;
        }
    }

    public class Collider2D : Behaviour
    {
        public bool isTrigger;
        public Vector2 offset;
    }
    // Size and offset are in world units.
    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = Vector2.one;
        internal bool Overlaps(BoxCollider2D o)
        {
            Vector3 a = transform.position, b = o.transform.position;
            float dx = Mathf.Abs(a.x + offset.x - b.x - o.offset.x), dy = Mathf.Abs(a.y + offset.y - b.y - o.offset.y);
            return dx < (size.x + o.size.x) / 2f - 1e-3f && dy < (size.y + o.size.y) / 2f - 1e-3f;
        }
    }
    public class Rigidbody2D : Component
    {
        public float gravityScale = 1f;
        public Vector2 velocity;
    }
    public class Rigidbody : Component
    {
        public Vector3 velocity;
    }
    public class Collision2D
    {
        public Collision2D(Collider2D c) { collider = c; }
        public Collider2D collider;
        public GameObject gameObject { get { return collider.gameObject; } }
        public Transform transform { get { return collider.transform; } }
    }
}

// Stand-in for the Unity engine (UnityEngine): the components and assets that the scripts call,
// keeping their state only. Nothing is drawn, simulated or heard.
namespace UnityEngine
{
    /// <summary>
    /// An orthographic camera; Camera.main is the one tagged MainCamera.
    /// </summary>
    public class Camera : Behaviour
    {
        public float orthographicSize = 5;
        public float aspect = 16f / 9f;
        public float nearClipPlane = 0.3f;

        public static Camera main
        {
            get
            {
                foreach (GameObject obj in Engine.objects)
                {
                    Camera camera = obj.GetComponent<Camera>();
                    if (obj.tag == "MainCamera" && obj.activeInHierarchy && camera && camera.enabled)
                    {
                        return camera;
                    }
                }
                return null;
            }
        }

        /// <summary>
        /// Viewport (0..1 across the view) to world; z is the distance in front of the camera.
        /// </summary>
        public Vector3 ViewportToWorldPoint(Vector3 position)
        {
            Vector3 center = transform.position;
            return new Vector3(center.x + (position.x - 0.5f) * 2 * orthographicSize * aspect,
                center.y + (position.y - 0.5f) * 2 * orthographicSize, center.z + position.z);
        }
    }

    /// <summary>
    /// A blank picture.
    /// </summary>
    public class Texture2D : Object
    {
        public Texture2D(int width, int height)
        {
        }
    }

    /// <summary>
    /// A part of a texture, named after it.
    /// </summary>
    public class Sprite : Object
    {
        public Rect rect { get; private set; }
        public float pixelsPerUnit { get; private set; }

        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit = 100)
        {
            return new Sprite { rect = rect, pixelsPerUnit = pixelsPerUnit, name = texture.name };
        }
    }

    public class SpriteRenderer : Behaviour
    {
        public Sprite sprite;

        /// <summary>
        /// The sprite's size in world units times the scale, around the object's position.
        /// </summary>
        public Bounds bounds
        {
            get
            {
                Vector3 size = sprite == null ? Vector3.zero : new Vector3(
                    sprite.rect.width / sprite.pixelsPerUnit * Mathf.Abs(transform.localScale.x),
                    sprite.rect.height / sprite.pixelsPerUnit * Mathf.Abs(transform.localScale.y), 0);
                return new Bounds(transform.position, size);
            }
        }
    }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
    }

    public class Collider2D : Behaviour
    {
    }

    public class CircleCollider2D : Collider2D
    {
        public Vector2 offset;
    }

    public struct ContactPoint2D
    {
        public Vector2 point;
        public Vector2 normal;

        public ContactPoint2D(Vector2 point, Vector2 normal)
        {
            this.point = point;
            this.normal = normal;
        }
    }

    /// <summary>
    /// A contact the host delivers through SendMessage("OnCollisionEnter2D", collision).
    /// </summary>
    public class Collision2D
    {
        public Collision2D(GameObject gameObject, params ContactPoint2D[] contacts)
        {
            this.gameObject = gameObject;
            this.contacts = contacts;
        }

        public GameObject gameObject { get; }
        public Transform transform { get { return gameObject.transform; } }
        public ContactPoint2D[] contacts { get; }
    }

    public class ParticleSystem : Component
    {
        public MainModule main = new MainModule();

        public class MainModule
        {
            public float duration = 5;
            public float startLifetimeMultiplier = 5;
        }
    }

    public class Canvas : Behaviour
    {
        public Camera worldCamera;
    }

    public class AudioClip : Object
    {
        /// <summary>
        /// A blank clip.
        /// </summary>
        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
        {
            return new AudioClip { name = name };
        }
    }

    /// <summary>
    /// Keeps what it plays; its output is a log line.
    /// </summary>
    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        private bool paused;

        public bool isPlaying { get; private set; }

        public void Play()
        {
            isPlaying = true;
            paused = false;
            Debug.Log("♪ " + name + ": " + clip.name);
        }

        public void PlayOneShot(AudioClip oneShot)
        {
            Debug.Log("♪ " + name + ": " + oneShot.name);
        }

        public void Stop()
        {
            isPlaying = false;
            paused = false;
        }

        public void Pause()
        {
            paused = isPlaying;
            isPlaying = false;
        }

        public void UnPause()
        {
            isPlaying |= paused;
            paused = false;
        }
    }
}

// Stand-in for the Unity engine: physics, camera, canvas, rendering, art assets and audio components that keep their values (nothing is simulated or drawn).

namespace UnityEngine
{
    public partial class Rigidbody : Component
    {
        public Vector3 velocity { get; set; }
        public float mass { get; set; } = 1f;
        public float drag { get; set; }
        public bool detectCollisions { get; set; } = true;
        public void AddForce(Vector3 force) => AddForce(force, ForceMode.Force);
        public void AddForce(Vector3 force, ForceMode mode)
        {
            switch (mode)
            {
                case ForceMode.Impulse: velocity += force / mass; break;
                case ForceMode.VelocityChange: velocity += force; break;
                // ForceMode.Acceleration falls here too and is divided by mass; Unity's
                // Acceleration ignores mass.
                default: velocity += force * Time.fixedDeltaTime / mass; break;
            }
        }
        public void Sleep() => velocity = Vector3.zero;
    }

    public partial class Collider : Component { }
    // Added by name (tests' object specs).
    public partial class BoxCollider : Collider { }
    public partial class CapsuleCollider : Collider
    {
        public float height { get; set; } = 2f;
    }

    public partial struct ContactPoint
    {
        public Vector3 point { get; set; }
    }

    // Built by the host or a test to play the physics engine's part (OnCollisionEnter(Collision) etc.).
    public partial class Collision
    {
        public Collision(Collider collider, Vector3 relativeVelocity = default, params ContactPoint[] contacts)
        {
            // relativeVelocity is ignored here; Unity's Collision reports it as a property.
            this.collider = collider; this.contacts = contacts ?? new ContactPoint[0];
        }
        public Collider collider { get; set; }
        public ContactPoint[] contacts { get; set; } = new ContactPoint[0];
        public GameObject gameObject => collider?.gameObject;
    }

    public partial class Camera : Behaviour
    {
        public float fieldOfView { get; set; } = 60f;
    }

    public partial class Canvas : Behaviour { }

    public partial class Material : Object
    {
        Material() { }
        public Material(Material source) { renderQueue = source.renderQueue; }
        public int renderQueue { get; set; } = 2000;
    }

    public partial class Renderer : Component
    {
        Material m_Shared;
        bool m_Instanced;
        // Like Unity, reading material gives this renderer its own copy of the shared material.
        public Material material
        {
            get
            {
                if (!m_Instanced && m_Shared != null) { m_Shared = new Material(m_Shared) { name = m_Shared.name + " (Instance)" }; m_Instanced = true; }
                return m_Shared;
            }
            set { m_Shared = value; m_Instanced = true; }
        }
    }
    public partial class MeshRenderer : Renderer { }
    public partial class SkinnedMeshRenderer : Renderer { }

    public partial class Texture : Object
    {
        public virtual int width { get; set; } = 2;
        public virtual int height { get; set; } = 2;
    }
    public partial class Texture2D : Texture { }

    public partial class Sprite : Object
    {
        Sprite() { }
        public Rect rect { get; private set; }
        /// <summary>
        /// Keeps only rect; texture, pivot and pixelsPerUnit are ignored, whereas Unity's Sprite
        /// keeps them.
        /// </summary>
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit = 100f) => new Sprite { rect = rect };
    }

    public partial class AudioClip : Object { }

    // Plays are recorded in EngineHost.AudioPlays (clip names).
    public partial class AudioSource : Behaviour
    {
        public AudioClip clip { get; set; }
        public bool loop { get; set; }
        /// <summary>
        /// A null clip still records an empty name, where Unity plays nothing.
        /// </summary>
        public void Play() => EngineHost.AudioPlays.Add(clip != null ? clip.name : "");
        public void Stop() { }
        public void PlayOneShot(AudioClip clip) { if (clip != null) EngineHost.AudioPlays.Add(clip.name); }
    }
}

namespace UnityEngine.Video
{
    public partial class VideoPlayer : Behaviour { }
}

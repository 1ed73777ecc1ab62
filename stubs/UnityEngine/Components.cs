// Stand-in for the Unity engine: physics, camera, canvas, rendering, art assets and audio components that keep their values (nothing is simulated or drawn).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    [Flags]
    public enum RigidbodyConstraints
    {
        None = 0, FreezePositionX = 2, FreezePositionY = 4, FreezePositionZ = 8, FreezeRotationX = 16, FreezeRotationY = 32, FreezeRotationZ = 64,
        FreezePosition = 14, FreezeRotation = 112, FreezeAll = 126
    }

    public partial class Rigidbody : Component
    {
        bool m_Sleeping;
        public Vector3 velocity { get; set; }
        public Vector3 angularVelocity { get; set; }
        public float mass { get; set; } = 1f;
        public float drag { get; set; }
        public float angularDrag { get; set; } = 0.05f;
        public bool useGravity { get; set; } = true;
        public bool isKinematic { get; set; }
        public bool detectCollisions { get; set; } = true;
        public RigidbodyConstraints constraints { get; set; }
        public Vector3 position { get => transform.position; set => transform.position = value; }
        public Quaternion rotation { get => transform.rotation; set => transform.rotation = value; }
        public void AddForce(Vector3 force) => AddForce(force, ForceMode.Force);
        public void AddForce(float x, float y, float z, ForceMode mode = ForceMode.Force) => AddForce(new Vector3(x, y, z), mode);
        public void AddForce(Vector3 force, ForceMode mode)
        {
            m_Sleeping = false;
            switch (mode)
            {
                case ForceMode.Impulse: velocity += force / mass; break;
                case ForceMode.VelocityChange: velocity += force; break;
                case ForceMode.Acceleration: velocity += force * Time.fixedDeltaTime; break;
                default: velocity += force * Time.fixedDeltaTime / mass; break;
            }
        }
        public void AddTorque(Vector3 torque, ForceMode mode = ForceMode.Force)
        {
            m_Sleeping = false;
            angularVelocity += mode == ForceMode.Impulse ? torque / mass : mode == ForceMode.VelocityChange ? torque : torque * Time.fixedDeltaTime;
        }
        public void Sleep() { m_Sleeping = true; velocity = Vector3.zero; angularVelocity = Vector3.zero; }
        public void WakeUp() => m_Sleeping = false;
        public bool IsSleeping() => m_Sleeping;
        public void MovePosition(Vector3 p) => transform.position = p;
        public void MoveRotation(Quaternion r) => transform.rotation = r;
    }

    public partial struct Bounds
    {
        public Vector3 center, size;
        public Bounds(Vector3 center, Vector3 size) { this.center = center; this.size = size; }
        public Vector3 extents => size * 0.5f;
        public Vector3 min => center - extents;
        public Vector3 max => center + extents;
    }

    public partial class Collider : Component
    {
        public bool enabled { get; set; } = true;
        public bool isTrigger { get; set; }
        public Rigidbody attachedRigidbody => GetComponentInParent<Rigidbody>(true);
        public Bounds bounds => new Bounds(transform.position, Vector3.zero);
    }
    public partial class BoxCollider : Collider
    {
        public Vector3 center { get; set; }
        public Vector3 size { get; set; } = Vector3.one;
    }
    public partial class SphereCollider : Collider
    {
        public Vector3 center { get; set; }
        public float radius { get; set; } = 0.5f;
    }
    public partial class CapsuleCollider : Collider
    {
        public Vector3 center { get; set; }
        public float radius { get; set; } = 0.5f;
        public float height { get; set; } = 2f;
        public int direction { get; set; } = 1;
    }
    public partial class MeshCollider : Collider
    {
        public bool convex { get; set; }
    }

    public partial struct ContactPoint
    {
        public Vector3 point { get; set; }
        public Vector3 normal { get; set; }
        public Collider thisCollider { get; set; }
        public Collider otherCollider { get; set; }
    }

    // Built by the host or a test to play the physics engine's part (OnCollisionEnter(Collision) etc.).
    public partial class Collision
    {
        public Collision() { }
        public Collision(Collider collider, Vector3 relativeVelocity = default, params ContactPoint[] contacts)
        {
            this.collider = collider; this.relativeVelocity = relativeVelocity; this.contacts = contacts ?? new ContactPoint[0];
        }
        public Collider collider { get; set; }
        public Vector3 relativeVelocity { get; set; }
        public ContactPoint[] contacts { get; set; } = new ContactPoint[0];
        public int contactCount => contacts.Length;
        public ContactPoint GetContact(int i) => contacts[i];
        public GameObject gameObject => collider?.gameObject;
        public Transform transform => collider?.transform;
        public Rigidbody rigidbody => collider?.attachedRigidbody;
    }

    public enum CameraClearFlags { Skybox = 1, Color = 2, SolidColor = 2, Depth = 3, Nothing = 4 }

    public partial class Camera : Behaviour
    {
        public float fieldOfView { get; set; } = 60f;
        public bool orthographic { get; set; }
        public float orthographicSize { get; set; } = 5f;
        public float nearClipPlane { get; set; } = 0.3f;
        public float farClipPlane { get; set; } = 1000f;
        public float depth { get; set; }
        public int cullingMask { get; set; } = -1;
        public Color backgroundColor { get; set; } = new Color(0.19f, 0.3f, 0.47f, 0f);
        public CameraClearFlags clearFlags { get; set; } = CameraClearFlags.Skybox;
        public RenderTexture targetTexture { get; set; }
        public int pixelWidth => targetTexture != null ? targetTexture.width : Screen.width;
        public int pixelHeight => targetTexture != null ? targetTexture.height : Screen.height;
        public float aspect => (float)pixelWidth / pixelHeight;
        public static Camera main
        {
            get
            {
                foreach (var o in FindObjectsOfType<Camera>()) if (o.enabled && o.CompareTag("MainCamera")) return o;
                return null;
            }
        }
        float PixelsPerUnitAt(float z) => orthographic ? pixelHeight / (2f * orthographicSize)
            : pixelHeight / (2f * z * (float)Math.Tan(fieldOfView * Mathf.Deg2Rad / 2));
        public Vector3 WorldToScreenPoint(Vector3 p)
        {
            var l = Quaternion.Inverse(transform.rotation) * (p - transform.position);
            float k = PixelsPerUnitAt(l.z == 0 ? 1e-6f : l.z);
            return new Vector3(pixelWidth / 2f + l.x * k, pixelHeight / 2f + l.y * k, l.z);
        }
        public Vector3 ScreenToWorldPoint(Vector3 s)
        {
            float k = PixelsPerUnitAt(s.z == 0 ? 1e-6f : s.z);
            var l = new Vector3((s.x - pixelWidth / 2f) / k, (s.y - pixelHeight / 2f) / k, s.z);
            return transform.position + transform.rotation * l;
        }
        public Vector3 WorldToViewportPoint(Vector3 p) { var s = WorldToScreenPoint(p); return new Vector3(s.x / pixelWidth, s.y / pixelHeight, s.z); }
        public Vector3 ViewportToWorldPoint(Vector3 v) => ScreenToWorldPoint(new Vector3(v.x * pixelWidth, v.y * pixelHeight, v.z));
        public void Render() { }
    }

    public enum RenderMode { ScreenSpaceOverlay, ScreenSpaceCamera, WorldSpace }

    public partial class Canvas : Behaviour
    {
        public RenderMode renderMode { get; set; }
        public int sortingOrder { get; set; }
        public Camera worldCamera { get; set; }
        public float planeDistance { get; set; } = 100f;
        public bool overrideSorting { get; set; }
        public float scaleFactor { get; set; } = 1f;
    }

    public partial class CanvasGroup : Behaviour
    {
        public float alpha { get; set; } = 1f;
        public bool interactable { get; set; } = true;
        public bool blocksRaycasts { get; set; } = true;
        public bool ignoreParentGroups { get; set; }
    }

    public partial class Shader : Object
    {
        public static Shader Find(string name) => new Shader { name = name };
    }

    public partial class Material : Object
    {
        Material() { }
        public Material(Shader shader) { this.shader = shader; }
        public Material(Material source)
        {
            shader = source.shader; color = source.color; mainTexture = source.mainTexture; renderQueue = source.renderQueue;
            m_Props = new Dictionary<string, object>(source.m_Props);
        }
        Dictionary<string, object> m_Props = new Dictionary<string, object>();
        public Shader shader { get; set; }
        public Color color { get; set; } = Color.white;
        public Texture mainTexture { get; set; }
        public int renderQueue { get; set; } = 2000;
        public void SetColor(string n, Color c) { if (n == "_Color") color = c; else m_Props[n] = c; }
        public Color GetColor(string n) => n == "_Color" ? color : m_Props.TryGetValue(n, out var v) && v is Color c ? c : Color.clear;
        public void SetFloat(string n, float f) => m_Props[n] = f;
        public float GetFloat(string n) => m_Props.TryGetValue(n, out var v) && v is float f ? f : 0f;
        public void SetTexture(string n, Texture t) { if (n == "_MainTex") mainTexture = t; else m_Props[n] = t; }
        public Texture GetTexture(string n) => n == "_MainTex" ? mainTexture : m_Props.TryGetValue(n, out var v) ? v as Texture : null;
        public bool HasProperty(string n) => n == "_Color" || n == "_MainTex" || m_Props.ContainsKey(n);
    }

    public partial class Renderer : Component
    {
        Material m_Shared;
        Material[] m_Materials = new Material[0];
        bool m_Instanced;
        public bool enabled { get; set; } = true;
        public int sortingOrder { get; set; }
        public int sortingLayerID { get; set; }
        public string sortingLayerName { get; set; } = "Default";
        public Bounds bounds => new Bounds(transform.position, Vector3.zero);
        public bool isVisible => enabled && gameObject.activeInHierarchy;
        public Material sharedMaterial { get => m_Shared; set { m_Shared = value; m_Instanced = false; } }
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
        public Material[] sharedMaterials { get => m_Shared != null && m_Materials.Length == 0 ? new[] { m_Shared } : m_Materials; set { m_Materials = value ?? new Material[0]; if (m_Materials.Length > 0) sharedMaterial = m_Materials[0]; } }
        public Material[] materials { get => sharedMaterials; set => sharedMaterials = value; }
    }
    public partial class MeshRenderer : Renderer { }
    public partial class SkinnedMeshRenderer : Renderer { }
    public partial class SpriteRenderer : Renderer
    {
        public Sprite sprite { get; set; }
        public Color color { get; set; } = Color.white;
    }
    public partial class LineRenderer : Renderer
    {
        Vector3[] m_Points = new Vector3[0];
        public int positionCount { get => m_Points.Length; set => Array.Resize(ref m_Points, value); }
        public float startWidth { get; set; } = 1f;
        public float endWidth { get; set; } = 1f;
        public Color startColor { get; set; } = Color.white;
        public Color endColor { get; set; } = Color.white;
        public bool useWorldSpace { get; set; } = true;
        public void SetPosition(int i, Vector3 p) => m_Points[i] = p;
        public Vector3 GetPosition(int i) => m_Points[i];
        public void SetPositions(Vector3[] ps) => m_Points = (Vector3[])ps.Clone();
    }

    public partial class Texture : Object
    {
        public virtual int width { get; set; } = 2;
        public virtual int height { get; set; } = 2;
    }
    public partial class Texture2D : Texture
    {
        Texture2D() { }
        public Texture2D(int width, int height) { this.width = width; this.height = height; }
        public Texture2D(int width, int height, TextureFormat format, bool mipChain) : this(width, height) { }
        public bool LoadImage(byte[] data) => true;
        public void Apply() { }
        public byte[] EncodeToPNG() => new byte[0];
    }
    public enum TextureFormat { Alpha8 = 1, RGB24 = 3, RGBA32 = 4, ARGB32 = 5 }
    public partial class RenderTexture : Texture
    {
        public RenderTexture(int width, int height, int depth) { this.width = width; this.height = height; }
    }

    public partial class Sprite : Object
    {
        Sprite() { texture = new Texture2D(2, 2); rect = new Rect(0, 0, 2, 2); pivot = new Vector2(1, 1); }
        public Texture2D texture { get; private set; }
        public Rect rect { get; private set; }
        public Vector2 pivot { get; private set; }
        public float pixelsPerUnit { get; private set; } = 100f;
        public Bounds bounds => new Bounds(Vector3.zero, new Vector3(rect.width / pixelsPerUnit, rect.height / pixelsPerUnit, 0));
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit = 100f) =>
            new Sprite { texture = texture, rect = rect, pivot = new Vector2(pivot.x * rect.width, pivot.y * rect.height), pixelsPerUnit = pixelsPerUnit };
    }

    public partial class Font : Object { }

    public partial class AudioClip : Object
    {
        public float length { get; set; }
        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream) =>
            new AudioClip { name = name, length = frequency > 0 ? (float)lengthSamples / frequency : 0 };
    }

    // Plays are recorded in EngineHost.AudioPlays (clip names); isPlaying stays true until Stop, or until the clip's length has passed.
    public partial class AudioSource : Behaviour
    {
        bool m_Playing, m_Paused;
        float m_StartTime;
        public AudioClip clip { get; set; }
        public float volume { get; set; } = 1f;
        public float pitch { get; set; } = 1f;
        public bool loop { get; set; }
        public bool mute { get; set; }
        public bool playOnAwake { get; set; } = true;
        public float time { get; set; }
        public bool isPlaying => m_Playing && !m_Paused && (loop || clip == null || clip.length <= 0 || Time.unscaledTime - m_StartTime < clip.length);
        public void Play() { m_Playing = true; m_Paused = false; m_StartTime = Time.unscaledTime; EngineHost.AudioPlays.Add(clip != null ? clip.name : ""); }
        public void PlayDelayed(float delay) => Play();
        public void Stop() { m_Playing = false; m_Paused = false; }
        public void Pause() => m_Paused = true;
        public void UnPause() => m_Paused = false;
        public void PlayOneShot(AudioClip clip) => PlayOneShot(clip, 1f);
        public void PlayOneShot(AudioClip clip, float volumeScale) { if (clip != null) EngineHost.AudioPlays.Add(clip.name); }
        public static void PlayClipAtPoint(AudioClip clip, Vector3 position, float volume = 1f) { if (clip != null) EngineHost.AudioPlays.Add(clip.name); }
    }

    public partial class AudioListener : Behaviour
    {
        public static float volume { get; set; } = 1f;
        public static bool pause { get; set; }
    }

    public partial class Animator : Behaviour
    {
        readonly Dictionary<string, object> m_Params = new Dictionary<string, object>();
        public string lastPlayedState { get; private set; }
        public float speed { get; set; } = 1f;
        public void Play(string stateName, int layer = -1, float normalizedTime = 0f) => lastPlayedState = stateName;
        public void SetTrigger(string n) => m_Params[n] = true;
        public void ResetTrigger(string n) => m_Params.Remove(n);
        public void SetBool(string n, bool v) => m_Params[n] = v;
        public bool GetBool(string n) => m_Params.TryGetValue(n, out var v) && v is bool b && b;
        public void SetFloat(string n, float v) => m_Params[n] = v;
        public float GetFloat(string n) => m_Params.TryGetValue(n, out var v) && v is float f ? f : 0f;
        public void SetInteger(string n, int v) => m_Params[n] = v;
        public int GetInteger(string n) => m_Params.TryGetValue(n, out var v) && v is int i ? i : 0;
    }

    public partial class Animation : Behaviour
    {
        public string lastPlayed { get; private set; }
        public bool isPlaying { get; private set; }
        public bool Play() { isPlaying = true; return true; }
        public bool Play(string animation) { lastPlayed = animation; isPlaying = true; return true; }
        public void Stop() => isPlaying = false;
        public bool IsPlaying(string name) => isPlaying && lastPlayed == name;
    }

    public partial class ParticleSystem : Component
    {
        bool m_Playing;
        public bool isPlaying => m_Playing;
        public bool isStopped => !m_Playing;
        public void Play() => Play(true);
        public void Play(bool withChildren) { m_Playing = true; if (withChildren) foreach (var p in GetComponentsInChildren<ParticleSystem>(true)) p.m_Playing = true; }
        public void Stop() => Stop(true);
        public void Stop(bool withChildren) { m_Playing = false; if (withChildren) foreach (var p in GetComponentsInChildren<ParticleSystem>(true)) p.m_Playing = false; }
        public void Pause() => m_Playing = false;
        public void Clear() { }
        public void Simulate(float t) { }
    }

    // No network here: every request finishes at once with an error.
    public partial class WWW : CustomYieldInstruction, IDisposable
    {
        public WWW(string url) { this.url = url; }
        public string url { get; }
        public bool isDone => true;
        public float progress => 1f;
        public string error => "no network";
        public string text => "";
        public byte[] bytes => new byte[0];
        public Texture2D texture => null;
        public override bool keepWaiting => false;
        public void Dispose() { }
    }
}

namespace UnityEngine.Video
{
    public partial class VideoPlayer : Behaviour
    {
        public bool isPlaying { get; private set; }
        public string url { get; set; }
        public void Play() => isPlaying = true;
        public void Stop() => isPlaying = false;
    }
}

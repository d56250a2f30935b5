// Stand-in for Unity's built-in components and assets that the project touches: camera, physics
// bodies and colliders (they keep their values; no collision is ever detected), animator (keeps its
// parameters, plays nothing), audio (silent), renderers, lights and textures (nothing is drawn).
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        /// <summary>The first active camera tagged MainCamera, else the first active camera.</summary>
        public static Camera main => FindObjectsOfType<Camera>().FirstOrDefault(c => c.enabled && c.CompareTag("MainCamera")) ?? FindObjectsOfType<Camera>().FirstOrDefault(c => c.enabled);
        public float fieldOfView { get; set; } = 60f;
        public float orthographicSize { get; set; } = 5f;
        public bool orthographic { get; set; }
        public Color backgroundColor { get; set; }
        public float depth { get; set; }
        /// <summary>A pinhole projection onto a Screen.width x Screen.height image.</summary>
        public Vector3 WorldToScreenPoint(Vector3 p)
        {
            Vector3 v = transform.InverseTransformPoint(p);
            float f = Screen.height / 2f / Mathf.Tan(fieldOfView * Mathf.Deg2Rad / 2f);
            if (orthographic) return new Vector3(v.x / orthographicSize * Screen.height / 2f + Screen.width / 2f, v.y / orthographicSize * Screen.height / 2f + Screen.height / 2f, v.z);
            float z = Math.Abs(v.z) < 1e-5f ? 1e-5f : v.z;
            return new Vector3(v.x * f / z + Screen.width / 2f, v.y * f / z + Screen.height / 2f, v.z);
        }
        public Vector3 ScreenToWorldPoint(Vector3 s)
        {
            if (orthographic) return transform.TransformPoint(new Vector3((s.x - Screen.width / 2f) * 2f * orthographicSize / Screen.height, (s.y - Screen.height / 2f) * 2f * orthographicSize / Screen.height, s.z));
            float f = Screen.height / 2f / Mathf.Tan(fieldOfView * Mathf.Deg2Rad / 2f);
            return transform.TransformPoint(new Vector3((s.x - Screen.width / 2f) * s.z / f, (s.y - Screen.height / 2f) * s.z / f, s.z));
        }
        public Ray ScreenPointToRay(Vector3 s)
        {
            var far = ScreenToWorldPoint(new Vector3(s.x, s.y, 1f));
            return new Ray(transform.position, far - transform.position);
        }
    }

    public struct Ray
    {
        public Vector3 origin, direction;
        public Ray(Vector3 o, Vector3 d) { origin = o; direction = d.normalized; }
    }

    public struct RaycastHit
    {
        public Vector3 point, normal;
        public float distance;
        public Collider collider;
        public Transform transform => collider != null ? collider.transform : null;
        public Rigidbody rigidbody => collider != null ? collider.attachedRigidbody : null;
    }

    public struct LayerMask
    {
        public int value;
        public static implicit operator int(LayerMask m) => m.value;
        public static implicit operator LayerMask(int v) => new LayerMask { value = v };
        public static int NameToLayer(string n) => Math.Abs(n.GetHashCode()) % 32;
    }

    /// <summary>The physics engine is not rebuilt: a raycast never hits.</summary>
    public static class Physics
    {
        public static Vector3 gravity { get; set; } = new Vector3(0, -9.81f, 0);
        public static bool Raycast(Ray ray, out RaycastHit hit, float maxDistance = float.PositiveInfinity, int mask = -1) { hit = default; return false; }
        public static bool Raycast(Vector3 o, Vector3 d, out RaycastHit hit, float maxDistance = float.PositiveInfinity, int mask = -1) { hit = default; return false; }
        public static bool Raycast(Vector3 o, Vector3 d, float maxDistance = float.PositiveInfinity, int mask = -1) => false;
        public static bool Raycast(Ray ray, float maxDistance = float.PositiveInfinity, int mask = -1) => false;
    }

    public enum ForceMode { Force, Acceleration, Impulse, VelocityChange }

    public class Rigidbody : Component
    {
        public Vector3 velocity { get; set; }
        public float mass { get; set; } = 1f;
        public float drag { get; set; }
        public bool isKinematic { get; set; }
        public bool useGravity { get; set; } = true;
        public Vector3 position { get => transform.position; set => transform.position = value; }
        public Quaternion rotation { get => transform.rotation; set => transform.rotation = value; }
        /// <summary>A force changes the velocity by one physics step's worth (impulses at once); nothing moves the body.</summary>
        public void AddForce(Vector3 f, ForceMode mode = ForceMode.Force)
        {
            if (isKinematic) return;
            float dt = mode == ForceMode.Force || mode == ForceMode.Acceleration ? Time.fixedDeltaTime : 1f;
            velocity += (mode == ForceMode.VelocityChange || mode == ForceMode.Acceleration ? f : f / mass) * dt;
        }
        public void AddForce(float x, float y, float z) => AddForce(new Vector3(x, y, z));
        /// <summary>A push away from the point, weaker with distance (radius 0: full force), applied as AddForce is.</summary>
        public void AddExplosionForce(float force, Vector3 point, float radius, float upwards = 0f, ForceMode mode = ForceMode.Force)
        {
            Vector3 d = transform.position - point;
            float k = radius > 0 ? Mathf.Clamp01(1f - d.magnitude / radius) : 1f;
            AddForce((d.normalized + Vector3.up * upwards).normalized * force * k, mode);
        }
        public void Sleep() { velocity = Vector3.zero; }
    }

    public class Collider : Component
    {
        public bool enabled { get; set; } = true;
        public bool isTrigger { get; set; }
        public Rigidbody attachedRigidbody => GetComponentInParent<Rigidbody>();
        public Bounds bounds => new Bounds(transform.position, transform.lossyScale);
    }
    public class BoxCollider : Collider { public Vector3 size { get; set; } = Vector3.one; public Vector3 center { get; set; } }
    public class SphereCollider : Collider { public float radius { get; set; } = 0.5f; public Vector3 center { get; set; } }
    public class CapsuleCollider : Collider { public float radius { get; set; } = 0.5f; public float height { get; set; } = 2f; }
    public class MeshCollider : Collider { }

    public struct Bounds
    {
        public Vector3 center, size;
        public Bounds(Vector3 c, Vector3 s) { center = c; size = s; }
        public Vector3 extents => size / 2f;
        public Vector3 min => center - extents;
        public Vector3 max => center + extents;
        public bool Contains(Vector3 p) => p.x >= min.x && p.x <= max.x && p.y >= min.y && p.y <= max.y && p.z >= min.z && p.z <= max.z;
    }

    public struct ContactPoint
    {
        public Vector3 point, normal;
    }

    /// <summary>What the engine hands OnCollisionEnter; the host or a test builds it.</summary>
    public class Collision
    {
        public Collider collider;
        public ContactPoint[] contacts = new ContactPoint[0];
        public GameObject gameObject => collider != null ? collider.gameObject : null;
        public Transform transform => collider != null ? collider.transform : null;
        public Rigidbody rigidbody => collider != null ? collider.attachedRigidbody : null;
    }

    public class HingeJoint : Component
    {
        public Rigidbody connectedBody { get; set; }
        public Vector3 anchor { get; set; }
        public Vector3 axis { get; set; }
        public JointSpring spring { get; set; }
    }
    public struct JointSpring { public float spring, damper, targetPosition; }

    /// <summary>
    /// Keeps its parameters and its current state; no animation is played. A state started with
    /// Play lasts clipLength seconds (0: until the next Play), then the animator is back in its
    /// entry state, as a clip's exit transition would take it.
    /// </summary>
    public class Animator : Behaviour
    {
        readonly Dictionary<string, object> parameters = new Dictionary<string, object>();
        [SerializeField] string entryState = "";
        [SerializeField] float clipLength;
        string state;
        float playedAt;
        public float speed { get; set; } = 1f;
        public string lastPlayed { get; private set; }
        public void SetBool(string n, bool v) => parameters[n] = v;
        public void SetFloat(string n, float v) => parameters[n] = v;
        public float GetFloat(string n) => parameters.TryGetValue(n, out var v) && v is float f ? f : 0f;
        public void Play(string s, int layer = -1, float normalizedTime = 0f) { state = lastPlayed = s; playedAt = Time.time; }
        string Current
        {
            get
            {
                if (state == null || clipLength > 0 && state != entryState && Time.time - playedAt >= clipLength) state = entryState;
                return state;
            }
        }
        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layer) => new AnimatorStateInfo(Current);
        public AnimatorStateInfo GetNextAnimatorStateInfo(int layer) => new AnimatorStateInfo(null);
        /// <summary>A stable hash of a state or parameter name (FNV-1a).</summary>
        public static int StringToHash(string name)
        {
            unchecked
            {
                int h = (int)2166136261;
                foreach (char c in name ?? "") h = (h ^ c) * 16777619;
                return h;
            }
        }
    }
    public class RuntimeAnimatorController : Object { }
    public struct AnimatorStateInfo
    {
        readonly string state;
        internal AnimatorStateInfo(string s) { state = s; }
        public int shortNameHash => state == null ? 0 : Animator.StringToHash(state);
        public float normalizedTime => 0f;
        public float length => 0f;
    }
    public abstract class StateMachineBehaviour : ScriptableObject
    {
        public virtual void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
        public virtual void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
        public virtual void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
    }

    public class AnimationCurve
    {
        public Keyframe[] keys = new Keyframe[0];
        public AnimationCurve(params Keyframe[] keys) { this.keys = keys; }
        public static AnimationCurve Linear(float t0, float v0, float t1, float v1) => new AnimationCurve(new Keyframe(t0, v0), new Keyframe(t1, v1));
        public float Evaluate(float t)
        {
            if (keys.Length == 0) return 0f;
            if (t <= keys[0].time) return keys[0].value;
            for (int i = 1; i < keys.Length; i++)
                if (t <= keys[i].time) return Mathf.Lerp(keys[i - 1].value, keys[i].value, Mathf.InverseLerp(keys[i - 1].time, keys[i].time, t));
            return keys[keys.Length - 1].value;
        }
    }
    [Serializable]
    public struct Keyframe { public float time, value; public Keyframe(float t, float v) { time = t; value = v; } }

    /// <summary>Silent: keeps what it is told to play.</summary>
    public class AudioSource : Behaviour
    {
        public AudioClip clip { get; set; }
        public float volume { get; set; } = 1f;
        public bool loop { get; set; }
        public bool isPlaying { get; private set; }
        public void Play() => isPlaying = clip != null;
        public void Stop() => isPlaying = false;
        public void Pause() => isPlaying = false;
    }
    public class AudioClip : Object { public float length => 0f; }

    public class Texture : Object { public int width { get; set; } = 2; public int height { get; set; } = 2; }
    public enum TextureFormat { RGBA32, RGB24, ARGB32 }
    public class Texture2D : Texture
    {
        public Texture2D(int w, int h) { width = w; height = h; }
        public Texture2D(int w, int h, TextureFormat f, bool mip) : this(w, h) { }
        public bool LoadImage(byte[] data) => data != null && data.Length > 0;
        public void Apply() { }
        public void SetPixel(int x, int y, Color c) { }
        public Color GetPixelBilinear(float u, float v) => Color.white;
        public void Resize(int w, int h) { width = w; height = h; }
        public byte[] EncodeToPNG() => new byte[0];
        public byte[] EncodeToJPG() => new byte[0];
    }
    public class RenderTexture : Texture { }

    public class Sprite : Object
    {
        public Texture2D texture { get; set; } = new Texture2D(2, 2);
        public Rect rect { get; set; } = new Rect(0, 0, 2, 2);
        public Rect textureRect => rect;
        public Vector2 pivot { get; set; }
        public Bounds bounds => new Bounds(Vector3.zero, new Vector3(rect.width, rect.height, 0));
        public static Sprite Create(Texture2D t, Rect r, Vector2 pivot) => new Sprite { texture = t, rect = r, pivot = pivot };
    }

    public class Shader : Object { public static Shader Find(string n) => new Shader { name = n }; }
    public class Material : Object
    {
        public Material() { }
        public Material(Shader s) { shader = s; }
        public Material(Material m) { shader = m.shader; color = m.color; mainTexture = m.mainTexture; }
        public Shader shader { get; set; }
        public Color color { get; set; } = Color.white;
        public Texture mainTexture { get; set; }
        public void SetColor(string n, Color c) { if (n == "_Color") color = c; }
        public void SetFloat(string n, float v) { }
        public void CopyPropertiesFromMaterial(Material m) { color = m.color; mainTexture = m.mainTexture; }
    }

    public class Renderer : Component
    {
        public bool enabled { get; set; } = true;
        public Material[] materials { get; set; } = { new Material() };
        public Material material { get => materials[0]; set => materials[0] = value; }
        public Bounds bounds => new Bounds(transform.position, transform.lossyScale);
        public int sortingOrder { get; set; }
        public int sortingLayerID { get; set; }
    }
    public class MeshRenderer : Renderer { }
    public class SkinnedMeshRenderer : Renderer { }
    public class SpriteRenderer : Renderer { public Sprite sprite { get; set; } public Color color { get; set; } = Color.white; }
    public class MeshFilter : Component { public Mesh mesh { get; set; } public Mesh sharedMesh { get; set; } }
    public class Mesh : Object { }

    public class LineRenderer : Renderer
    {
        Vector3[] points = new Vector3[2];
        public int positionCount { get => points.Length; set => Array.Resize(ref points, value); }
        public void SetPosition(int i, Vector3 p) => points[i] = p;
        public Vector3 GetPosition(int i) => points[i];
    }
    public class TrailRenderer : Renderer { public float time { get; set; } public void Clear() { } }

    public enum LightType { Spot, Directional, Point }
    public class Light : Behaviour
    {
        public Color color { get; set; } = Color.white;
        public LightType type { get; set; } = LightType.Directional;
    }

    /// <summary>Nothing is drawn: gizmo calls only keep the colour and matrix they are given.</summary>
    public static class Gizmos
    {
        public static Color color { get; set; } = Color.white;
        public static Matrix4x4 matrix { get; set; }
        public static void DrawLine(Vector3 a, Vector3 b) { }
    }

    public static class RenderSettings
    {
        public static Color fogColor { get; set; } = Color.gray;
    }

    public static class Handheld
    {
        public static int vibrations { get; private set; }
        public static void Vibrate() => vibrations++;
    }

    public class ParticleSystem : Component
    {
        public float duration = 1f;
        public bool isPlaying { get; private set; }
        public void Play() => isPlaying = true;
        public void Stop() => isPlaying = false;
        public void Clear() { }
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene { public string name { get; set; } public int buildIndex { get; set; } }
    /// <summary>No scene files: loading a scene ends the current one, destroying every root object not kept by DontDestroyOnLoad.</summary>
    public static class SceneManager
    {
        static Scene active = new Scene { name = "Main" };
        public static void LoadScene(string name)
        {
            foreach (var r in Engine.Roots())
                if (!r.gameObject.persistent) Object.Destroy(r.gameObject);
            active = new Scene { name = name };
        }
    }
}

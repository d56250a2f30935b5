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
        public Collider collider;
    }

    public struct LayerMask
    {
        static readonly string[] builtIn = { "Default", "TransparentFX", "Ignore Raycast", null, "Water", "UI" };
        /// <summary>Unity's built-in layers at their numbers; any other name gets a user layer (8-31) from its characters, the same in every run.</summary>
        public static int NameToLayer(string n)
        {
            int i = Array.IndexOf(builtIn, n);
            return i >= 0 ? i : 8 + n.Sum(c => c) % 24;
        }
    }

    /// <summary>The physics engine is not rebuilt: a raycast never hits.</summary>
    public static class Physics
    {
        public static Vector3 gravity { get; set; } = new Vector3(0, -9.81f, 0);
        public static bool Raycast(Ray ray, out RaycastHit hit, float maxDistance = float.PositiveInfinity, int mask = -1) { hit = default; return false; }
    }

    public enum ForceMode { Force, Acceleration, Impulse, VelocityChange }

    public class Rigidbody : Component
    {
        public Vector3 velocity { get; set; }
        public float mass { get; set; } = 1f;
        public float drag { get; set; }
        public bool isKinematic { get; set; }
        public bool useGravity { get; set; } = true;
        /// <summary>A force changes the velocity by one physics step's worth (impulses at once); nothing moves the body.</summary>
        public void AddForce(Vector3 f, ForceMode mode = ForceMode.Force)
        {
            if (isKinematic) return;
            float dt = mode == ForceMode.Force || mode == ForceMode.Acceleration ? Time.fixedDeltaTime : 1f;
            velocity += (mode == ForceMode.VelocityChange || mode == ForceMode.Acceleration ? f : f / mass) * dt;
        }
        /// <summary>A push away from the point, weaker with distance (radius 0: full force), applied as AddForce is.</summary>
        public void AddExplosionForce(float force, Vector3 point, float radius, float upwards = 0f, ForceMode mode = ForceMode.Force)
        {
            Vector3 d = transform.position - point;
            float k = radius > 0 ? Mathf.Clamp01(1f - d.magnitude / radius) : 1f;
            AddForce((d.normalized + Vector3.up * upwards).normalized * force * k, mode);
        }
    }

    public class Collider : Component
    {
        public bool enabled { get; set; } = true;
    }
    public class BoxCollider : Collider { }
    public class SphereCollider : Collider { }
    public class CapsuleCollider : Collider { }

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
    }

    public class HingeJoint : Component
    {
        public Rigidbody connectedBody { get; set; }
        public Vector3 anchor { get; set; }
        public Vector3 axis { get; set; }
    }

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
        public void SetBool(string n, bool v) => parameters[n] = v;
        public void SetFloat(string n, float v) => parameters[n] = v;
        public void Play(string s, int layer = -1, float normalizedTime = 0f) { state = s; playedAt = Time.time; }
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
    public struct AnimatorStateInfo
    {
        readonly string state;
        internal AnimatorStateInfo(string s) { state = s; }
        public int shortNameHash => state == null ? 0 : Animator.StringToHash(state);
    }
    public abstract class StateMachineBehaviour : ScriptableObject
    {
        public virtual void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
    }

    public class AnimationCurve
    {
        public Keyframe[] keys = new Keyframe[0];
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
    public struct Keyframe { public float time, value; }

    /// <summary>Silent: nothing ever plays.</summary>
    public class AudioSource : Behaviour
    {
        public bool isPlaying => false;
        public void Stop() { }
    }
    public class AudioClip : Object { }

    public class Texture : Object { public int width { get; set; } = 2; public int height { get; set; } = 2; }
    public enum TextureFormat { RGBA32, RGB24 }
    public class Texture2D : Texture
    {
        public Texture2D(int w, int h) { width = w; height = h; }
        public Texture2D(int w, int h, TextureFormat f, bool mip) : this(w, h) { }
        byte[] image = new byte[0];
        /// <summary>Takes PNG or JPEG data only (by its signature) and keeps it; nothing is decoded.</summary>
        public bool LoadImage(byte[] data)
        {
            bool png = data != null && data.Length > 8 && data[0] == 0x89 && data[1] == (byte)'P' && data[2] == (byte)'N' && data[3] == (byte)'G';
            bool jpeg = data != null && data.Length > 3 && data[0] == 0xFF && data[1] == 0xD8 && data[2] == 0xFF;
            if (png || jpeg) image = data;
            return png || jpeg;
        }
        public void Apply() { }
        public void SetPixel(int x, int y, Color c) { }
        public Color GetPixelBilinear(float u, float v) => Color.white;
        /// <summary>The image data it was loaded with, as it was.</summary>
        public byte[] EncodeToPNG() => image;
        public byte[] EncodeToJPG() => image;
    }

    public class Sprite : Object
    {
        public Texture2D texture { get; set; } = new Texture2D(2, 2);
        public Rect rect { get; set; } = new Rect(0, 0, 2, 2);
        public Rect textureRect => rect;
        public Vector2 pivot { get; set; }
        public static Sprite Create(Texture2D t, Rect r, Vector2 pivot) => new Sprite { texture = t, rect = r, pivot = pivot };
    }

    public class Material : Object
    {
        public Color color { get; set; } = Color.white;
        public Texture mainTexture { get; set; }
        public void CopyPropertiesFromMaterial(Material m) { color = m.color; mainTexture = m.mainTexture; }
    }

    public class Renderer : Component
    {
        public Material[] materials { get; set; } = { new Material() };
        public Material material { get => materials[0]; set => materials[0] = value; }
        public int sortingLayerID { get; set; }
    }
    public class MeshRenderer : Renderer { }

    public class LineRenderer : Renderer
    {
        Vector3[] points = new Vector3[2];
        public int positionCount { get => points.Length; set => Array.Resize(ref points, value); }
        public void SetPosition(int i, Vector3 p) => points[i] = p;
    }

    public class Light : Behaviour
    {
        public Color color { get; set; } = Color.white;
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
        public static void Vibrate() { }
    }

    public class ParticleSystem : Component
    {
        public float duration = 1f;
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene { public string name { get; set; } }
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

// Stand-in for the Unity engine: the components, input, time and scene calls that the scripts of
// src/ use. No rendering: fonts, materials and meshes are blank placeholders.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Material : Object
    {
        public Color color = Color.white;
    }

    public class Font : Object
    {
        public Material material = new Material();
    }

    public class Mesh : Object { }

    public class MeshFilter : Component
    {
        public Mesh mesh;
    }

    public class Renderer : Component
    {
        public bool enabled = true;
        public Material material;
        /// <summary>
        /// Both properties share one field here, so changing either one changes every renderer
        /// using the material. In Unity, reading material gives the renderer its own copy.
        /// </summary>
        public Material sharedMaterial { get => material; set => material = value; }
    }

    public class MeshRenderer : Renderer { }

    public enum TextAnchor { UpperCenter }

    public class TextMesh : Component
    {
        public Font font;
        public string text = "";
        public float characterSize = 1;
        public int fontSize;
        public TextAnchor anchor;
    }

    /// <summary>Taken as the box of its transform's world position and scale; rotation is ignored.</summary>
    public class Collider : Component
    {
        public bool enabled = true;
        public bool isTrigger;

        internal Rigidbody attachedRigidbody => gameObject.GetComponentInParent<Rigidbody>();
        internal Vector3 center => transform.position;
        internal Vector3 half
        {
            get
            {
                Vector3 scale = transform.lossyScale;
                return new Vector3(Math.Abs(scale.x), Math.Abs(scale.y), Math.Abs(scale.z)) * 0.5f;
            }
        }
    }

    public class MeshCollider : Collider
    {
        public bool convex;
        public Mesh sharedMesh;
    }

    public class SphereCollider : Collider { }

    public class Collision
    {
        internal Collision(GameObject other) => gameObject = other;

        public GameObject gameObject { get; }
    }

    public enum RigidbodyConstraints { None, FreezeAll }

    public enum ForceMode { Impulse }

    public class Rigidbody : Component
    {
        public bool useGravity = true;
        public bool isKinematic;
        public float drag;
        public RigidbodyConstraints constraints;
        internal Vector3 velocity;
        internal float mass = 1;

        /// <summary>An impulse: force / mass is added to the velocity.</summary>
        public void AddForce(Vector3 force, ForceMode mode) => velocity += force / mass;
    }

    public class Animator : Behaviour
    {
        public Dictionary<string, bool> parameters = new Dictionary<string, bool>();

        public bool GetBool(string name) => parameters.TryGetValue(name, out bool value) && value;
        public void SetBool(string name, bool value) => parameters[name] = value;
    }

    /// <summary>Perspective, looking along its forward axis, on a screen of Engine.Width x Engine.Height pixels.</summary>
    public class Camera : Behaviour
    {
        public float fieldOfView = 60;

        /// <summary>Null, with an error logged, while a component is made: a field initializer may not look it up.</summary>
        public static Camera main
        {
            get
            {
                if (Engine.constructing)
                {
                    Debug.Log("Camera.main can't be read while a component is made; read it in Awake or Start.");
                    return null;
                }
                return Engine.Objects.Where(g => g.tag == "MainCamera" && g.activeInHierarchy)
                    .Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c && c.enabled);
            }
        }

        /// <summary>The ray through a screen pixel, reaching depth 1 along the camera's forward axis.</summary>
        internal Vector3 Ray(float x, float y)
        {
            float tan = MathF.Tan(fieldOfView * Mathf.Deg2Rad / 2);
            return transform.rotation * new Vector3((2 * x / Engine.Width - 1) * tan * Engine.Width / Engine.Height, (2 * y / Engine.Height - 1) * tan, 1);
        }

        public Vector3 ScreenToWorldPoint(Vector3 position) => transform.position + Ray(position.x, position.y) * position.z;
    }

    public enum KeyCode { None, Space, A, D, J, K, LeftArrow, RightArrow, Escape }

    public static class Input
    {
        public static Vector3 mousePosition => Engine.mouse;
        public static bool GetKeyDown(KeyCode key) => Engine.keys.Contains(key);
        /// <summary>
        /// Here only "Fire1" is known, and only the click sets it. Unity's default Fire1 also
        /// answers to left Ctrl, and Unity throws for a button name that is not set up.
        /// </summary>
        public static bool GetButtonDown(string buttonName) => buttonName == "Fire1" && Engine.click;
        public static bool GetMouseButton(int button) => button == 0 && Engine.click;
    }

    public enum EventType { KeyDown }

    public class Event
    {
        public static Event current { get; internal set; }
        public EventType type;
        public KeyCode keyCode;
    }

    public static class Time
    {
        public static float deltaTime => Engine.fixedStep ? Engine.Step : Engine.FrameTime;
        public static float time => (float)Engine.now;
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    public static class Application
    {
        public static void Quit() => Engine.Quit = true;
    }

    public enum PrimitiveType { Quad }

    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute { }

    [AttributeUsage(AttributeTargets.Field)]
    public class RangeAttribute : Attribute
    {
        public RangeAttribute(float min, float max) { }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        /// <summary>Takes effect at the end of the frame.</summary>
        public static void LoadScene(string scenePath) => Engine.pending = scenePath;
        public static void LoadScene(int sceneBuildIndex) => Engine.pending = Engine.ScenePath(sceneBuildIndex);
    }
}

namespace UnityEngine.UI { }

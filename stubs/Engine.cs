// Stand-ins for the rest of the UnityEngine surface that the game calls: time, input, logging,
// saved prefs, JSON, physics bodies and plain renderer, sound and effect parts that keep what they
// are told (sound and effects print each call), and the Android Java bridge. Written here from the
// game's calls; not taken from Unity.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Text.Json;

namespace UnityEngine
{
    /// <summary>
    /// deltaTime is a constant 1/60 whatever time really passes, unlike Unity, which gives the
    /// measured length of the last frame.
    /// </summary>
    public static class Time
    {
        /// <summary>One fixed frame of 1/60 s.</summary>
        public static float deltaTime => 1f / 60;
    }

    public enum KeyCode { Escape }

    public static class Input
    {
        internal static bool mouseDown, mouseUp;
        internal static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>();

        public static bool GetMouseButtonDown(int button) => button == 0 && mouseDown;
        public static bool GetMouseButtonUp(int button) => button == 0 && mouseUp;
        public static bool GetKeyDown(KeyCode key) => keys.Contains(key);
    }

    public static class Application
    {
        public static int targetFrameRate = -1;
        public static void OpenURL(string url) => Console.WriteLine("OpenURL: " + url);
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
        public static void Log(object message, Object context) => Console.WriteLine(message);
        public static void LogError(object message, Object context) => Console.WriteLine("Error: " + message);
        public static void LogWarning(object message, Object context) => Console.WriteLine("Warning: " + message);
    }

    /// <summary>Saved in PlayerPrefs.json in the working directory, so a later run finds it.</summary>
    public static class PlayerPrefs
    {
        const string FileName = "PlayerPrefs.json";
        internal static Dictionary<string, object> prefs;

        static Dictionary<string, object> Prefs => prefs ??= !File.Exists(FileName) ? new Dictionary<string, object>() :
            JsonSerializer.Deserialize<Dictionary<string, JsonElement>>(File.ReadAllText(FileName)).ToDictionary(p => p.Key,
                p => p.Value.ValueKind == JsonValueKind.Number ? (object)p.Value.GetInt32() : p.Value.GetString());

        /// <summary>
        /// Each set rewrites the whole file at once, unlike Unity, which keeps changes in memory
        /// until PlayerPrefs.Save or quitting.
        /// </summary>
        static void Save(string key, object value)
        {
            Prefs[key] = value;
            File.WriteAllText(FileName, JsonSerializer.Serialize(Prefs));
        }

        public static bool HasKey(string key) => Prefs.ContainsKey(key);
        public static void SetString(string key, string value) => Save(key, value);
        public static string GetString(string key) => Prefs.TryGetValue(key, out var v) && v is string s ? s : "";
        public static void SetInt(string key, int value) => Save(key, value);
        public static int GetInt(string key, int defaultValue) => Prefs.TryGetValue(key, out var v) && v is int i ? i : defaultValue;

        public static void DeleteAll()
        {
            Prefs.Clear();
            File.Delete(FileName);
        }
    }

    public static class JsonUtility
    {
        /// <summary>Writes public and [SerializeField] fields, after OnBeforeSerialize.</summary>
        public static string ToJson(object obj)
        {
            var sb = new StringBuilder();
            Write(sb, obj);
            return sb.ToString();
        }

        static void Write(StringBuilder sb, object v)
        {
            if (v == null)
                sb.Append("null");
            else if (v is string)
                sb.Append(JsonSerializer.Serialize(v.ToString()));
            else if (v is bool b)
                sb.Append(b ? "true" : "false");
            else if (v.GetType().IsPrimitive)
                sb.Append(Convert.ToString(v, CultureInfo.InvariantCulture));
            else if (v is IList list)
            {
                sb.Append('[');
                for (int i = 0; i < list.Count; i++)
                {
                    if (i > 0)
                        sb.Append(',');
                    Write(sb, list[i]);
                }
                sb.Append(']');
            }
            else
            {
                (v as ISerializationCallbackReceiver)?.OnBeforeSerialize();
                sb.Append('{');
                // Public fields marked [NonSerialized] are written here too, whereas Unity's
                // JsonUtility leaves them out.
                var fields = v.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                    .Where(f => f.IsPublic || f.IsDefined(typeof(SerializeField))).ToList();
                for (int i = 0; i < fields.Count; i++)
                {
                    sb.Append(i > 0 ? "," : "").Append(JsonSerializer.Serialize(fields[i].Name)).Append(':');
                    Write(sb, fields[i].GetValue(v));
                }
                sb.Append('}');
            }
        }
    }

    public interface ISerializationCallbackReceiver
    {
        void OnBeforeSerialize();
        void OnAfterDeserialize();
    }

    public class SerializeField : Attribute { }
    public class HideInInspector : Attribute { }
    public class ExecuteInEditMode : Attribute { }
    public class RangeAttribute : Attribute
    {
        public RangeAttribute(float min, float max) { }
    }

    public abstract class CustomYieldInstruction
    {
        public abstract bool keepWaiting { get; }
    }

    public class TextAsset : Object
    {
        public TextAsset(string text) { this.text = text; }
        public string text { get; }
    }

    /// <summary>
    /// The result ignores the camera's rotation and projection; Unity returns pixel coordinates
    /// with the depth in z.
    /// </summary>
    public class Camera : Component
    {
        /// <summary>No renderer here: the point relative to the camera.</summary>
        public Vector3 WorldToScreenPoint(Vector3 position) => position - transform.position;
    }

    public class Rigidbody : Component
    {
        public Vector3 position { get => transform.position; set => transform.position = value; }
        /// <summary>
        /// MovePosition moves the transform at once; Unity moves the body on the next physics step.
        /// </summary>
        public void MovePosition(Vector3 position) => this.position = position;

        /// <summary>A plain push: the body moves the radius away from the point.</summary>
        public void AddExplosionForce(float explosionForce, Vector3 explosionPosition, float explosionRadius)
        {
            // Every body is pushed by the full radius however far away it is; Unity applies a
            // force that fades with distance and applies none beyond the radius.
            var away = position - explosionPosition;
            position += away * (explosionRadius / Math.Max(away.magnitude, 0.001f));
        }
    }

    public class Collider : Component
    {
        public bool isTrigger;

        internal Rigidbody attachedRigidbody
        {
            get
            {
                for (var t = transform; t != null; t = t.parent)
                    if (t.GetComponent<Rigidbody>() is Rigidbody body)
                        return body;
                return null;
            }
        }
    }

    /// <summary>Its world box leaves rotation out.</summary>
    public class BoxCollider : Collider
    {
        public Vector3 center = Vector3.zero;
        public Vector3 size = Vector3.one;

        internal bool Overlaps(BoxCollider other, out Vector3 point)
        {
            Vector3 c1 = transform.TransformPoint(center), c2 = other.transform.TransformPoint(other.center);
            Vector3 s1 = Vector3.Scale(transform.lossyScale, size), s2 = Vector3.Scale(other.transform.lossyScale, other.size);
            point = (c1 + c2) * 0.5f;
            return Math.Abs(c1.x - c2.x) * 2 < Math.Abs(s1.x) + Math.Abs(s2.x)
                && Math.Abs(c1.y - c2.y) * 2 < Math.Abs(s1.y) + Math.Abs(s2.y)
                && Math.Abs(c1.z - c2.z) * 2 < Math.Abs(s1.z) + Math.Abs(s2.z);
        }
    }

    public struct ContactPoint
    {
        public Vector3 point;
    }

    public class Collision
    {
        internal Collision(Collider other, Vector3 point)
        {
            gameObject = other.gameObject;
            rigidbody = other.attachedRigidbody;
            // Gives a single contact at the midpoint of the two box centres, unlike Unity, which
            // reports the actual touching points.
            contacts = new[] { new ContactPoint { point = point } };
        }

        public GameObject gameObject { get; }
        public Rigidbody rigidbody { get; }
        public ContactPoint[] contacts { get; }
    }

    public class Material : Object { }
    public class Sprite : Object { }
    public class AudioClip : Object { }

    public class MeshRenderer : Component
    {
        public Material material;
    }

    public class AudioSource : Component
    {
        public AudioClip clip;
        public bool loop;
        public readonly List<AudioClip> played = new List<AudioClip>();

        public void Play()
        {
            played.Add(clip);
            Console.WriteLine("sound: " + clip.name);
        }
    }

    public class Animation : Component
    {
        public bool isPlaying;

        public void Play()
        {
            // isPlaying stays true until something resets it; in Unity it turns false when the
            // clip ends.
            isPlaying = true;
            Console.WriteLine(name + ": play");
        }
    }

    public class Animator : Component
    {
        public readonly List<string> triggers = new List<string>();

        public void SetTrigger(string name)
        {
            triggers.Add(name);
            Console.WriteLine(this.name + ": " + name);
        }
    }

    public class ParticleSystem : Component
    {
        public bool isPlaying;

        public void Play()
        {
            isPlaying = true;
            Console.WriteLine(name + ": play");
        }

        public void Stop()
        {
            isPlaying = false;
            Console.WriteLine(name + ": stop");
        }
    }

    public static class Gizmos
    {
        public static Color color;
        public static void DrawSphere(Vector3 center, float radius) { }
        public static void DrawWireCube(Vector3 center, Vector3 size) { }
    }

    /// <summary>The app's Java helper (banners, interstitial ad, exit) is not here: each call is printed.</summary>
    public class AndroidJavaClass : IDisposable
    {
        readonly string className;
        public AndroidJavaClass(string className) { this.className = className; }
        public void CallStatic(string methodName, params object[] args) =>
            Console.WriteLine(className + "." + methodName + "(" + string.Join(", ", args) + ")");
        public void Dispose() { }
    }
}

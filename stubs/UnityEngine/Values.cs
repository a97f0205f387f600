// Stand-in for the Unity engine (not the real engine): value types, assets, sound, time, files and
// JSON, as the game's scripts call them. Art and sound are blank placeholders; a sound that plays is logged.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;

namespace UnityEngine
{
    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute
    {
    }

    [Serializable]
    public struct Vector2
    {
        public float x;
        public float y;

        public Vector2(float x, float y)
        {
            this.x = x;
            this.y = y;
        }

        public static Vector2 operator +(Vector2 a, Vector2 b) { return new Vector2(a.x + b.x, a.y + b.y); }
        public static implicit operator Vector3(Vector2 v) { return new Vector3(v.x, v.y, 0); }
        public static implicit operator Vector2(Vector3 v) { return new Vector2(v.x, v.y); }

        public override string ToString()
        {
            return string.Format(CultureInfo.InvariantCulture, "({0:F1}, {1:F1})", x, y);
        }
    }

    [Serializable]
    public struct Vector3
    {
        public float x;
        public float y;
        public float z;

        public Vector3(float x, float y, float z = 0)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
        public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
        public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }
    }

    [Serializable]
    public struct Color
    {
        public float r;
        public float g;
        public float b;
        public float a;

        public Color(float r, float g, float b, float a = 1f)
        {
            this.r = r;
            this.g = g;
            this.b = b;
            this.a = a;
        }

        public static Color white { get { return new Color(1, 1, 1); } }
        public static bool operator ==(Color x, Color y) { return x.r == y.r && x.g == y.g && x.b == y.b && x.a == y.a; }
        public static bool operator !=(Color x, Color y) { return !(x == y); }
        public override bool Equals(object o) { return o is Color c && c == this; }
        public override int GetHashCode() { return (r, g, b, a).GetHashCode(); }
    }

    public struct Rect
    {
        public float x;
        public float y;
        public float width;
        public float height;

        public Rect(float x, float y, float width, float height)
        {
            this.x = x;
            this.y = y;
            this.width = width;
            this.height = height;
        }

        public Vector2 size { get { return new Vector2(width, height); } }
    }

    [Serializable]
    public class RectOffset
    {
        public int left;
        public int right;
        public int top;
        public int bottom;
    }

    public enum TextAnchor
    {
        UpperLeft, UpperCenter, UpperRight, MiddleLeft, MiddleCenter, MiddleRight, LowerLeft, LowerCenter, LowerRight
    }

    public static class Mathf
    {
        public static int Abs(int value) { return Math.Abs(value); }
    }

    public static class Random
    {
        static readonly System.Random random = new System.Random();

        public static int Range(int min, int max) { return max <= min ? min : random.Next(min, max); }
    }

    public static class Time
    {
        public static float deltaTime;
    }

    public static class Screen
    {
        public static int width = 1080;
        /// <summary>
        /// Unity reports the actual screen or window size; this stub gives 1080 by 1920 unless code
        /// assigns these fields.
        /// </summary>
        public static int height = 1920;
    }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }
    }

    public static class Application
    {
        // The PERSISTENT_DATA_PATH environment variable, else a folder "persistent" here.
        public static string persistentDataPath
        {
            get
            {
                string path = Environment.GetEnvironmentVariable("PERSISTENT_DATA_PATH");
                if (string.IsNullOrEmpty(path))
                {
                    path = Path.Combine(Directory.GetCurrentDirectory(), "persistent");
                }
                Directory.CreateDirectory(path);
                return path;
            }
        }
    }

    public static class JsonUtility
    {
        // Fields only: public ones and [SerializeField] ones, as the engine serializes.
        class FieldResolver : DefaultContractResolver
        {
            protected override IList<JsonProperty> CreateProperties(Type type, MemberSerialization memberSerialization)
            {
                var list = new List<JsonProperty>();
                foreach (FieldInfo f in World.SerializedFields(type))
                {
                    JsonProperty p = CreateProperty(f, memberSerialization);
                    p.Readable = true;
                    p.Writable = true;
                    list.Add(p);
                }
                return list;
            }
        }

        static readonly JsonSerializerSettings settings = new JsonSerializerSettings()
        {
            ContractResolver = new FieldResolver(),
            ObjectCreationHandling = ObjectCreationHandling.Replace
        };

        public static string ToJson(object obj, bool prettyPrint = false)
        {
            return JsonConvert.SerializeObject(obj, prettyPrint ? Formatting.Indented : Formatting.None, settings);
        }

        public static T FromJson<T>(string json)
        {
            return JsonConvert.DeserializeObject<T>(json, settings);
        }

        public static object FromJson(string json, Type type)
        {
            return JsonConvert.DeserializeObject(json, type, settings);
        }
    }

    // Reads a file:// URL (or a plain path) at once.
    public class WWW : IDisposable
    {
        public string text { get; private set; }
        public string error { get; private set; }
        public bool isDone { get; private set; }

        public WWW(string url)
        {
            string path = url.StartsWith("file://") ? url.Substring("file://".Length) : url;
            try
            {
                text = File.ReadAllText(path);
            }
            catch (Exception e)
            {
                text = string.Empty;
                error = e.Message;
            }
            isDone = true;
        }

        // The file is read whole at once, so nothing is left to release.
        public void Dispose()
        {
        }
    }

    public class Shader : Object
    {
        public static Shader Find(string name)
        {
            // Unity returns null for a shader it cannot find; this stub returns a new shader for
            // any name.
            return new Shader() { name = name };
        }
    }

    public class Material : Object
    {
        public Material()
        {
        }

        public Material(Shader shader)
        {
            name = shader.name;
        }
    }

    public class Sprite : Object
    {
        private readonly Rect spriteRect;

        public Sprite(string name, float width, float height)
        {
            this.name = name;
            spriteRect = new Rect(0, 0, width, height);
        }

        public Rect rect { get { return spriteRect; } }
    }

    public class Font : Object
    {
    }

    public class AudioClip : Object
    {
    }

    public class Camera : Behaviour
    {
    }

    public class Canvas : Behaviour
    {
        // No layout engine: rects keep the size they were given.
        public static void ForceUpdateCanvases()
        {
        }
    }

    public class AudioSource : Behaviour
    {
        private bool muted;
        public AudioClip clip { get; set; }
        /// <summary>
        /// Unity clears this when the clip ends or is stopped; here it stays true once Play has
        /// run.
        /// </summary>
        public bool isPlaying { get; private set; }

        public bool mute
        {
            get { return muted; }
            set
            {
                bool wasMuted = muted;
                muted = value;
                if (wasMuted && !value && isPlaying)
                {
                    Debug.Log("Sound: " + clip.name);
                }
            }
        }

        public void Play()
        {
            isPlaying = true;
            if (!muted)
            {
                Debug.Log("Sound: " + clip.name);
            }
        }

        public void PlayOneShot(AudioClip oneShot)
        {
            if (!muted)
            {
                Debug.Log("Sound: " + oneShot.name);
            }
        }
    }

    public class Animator : Behaviour
    {
        // Runs the animation event that host/ registered for the trigger: its message after its delay.
        public void SetTrigger(string trigger)
        {
            // A trigger with no registered event does nothing here, unlike Unity, which sets it on
            // the controller for its transitions.
            if (World.animationEvents.TryGetValue(trigger, out KeyValuePair<string, float> e))
            {
                World.Schedule(this, e.Value, () =>
                {
                    foreach (var c in gameObject.components.ToArray())
                    {
                        World.Send(c, e.Key);
                    }
                });
            }
        }
    }

    public sealed class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public sealed class WaitForEndOfFrame
    {
    }
}

// Stand-in for the Unity engine's services and components (PlayerPrefs, Resources, Input, Camera,
// Physics raycasts, 2D physics bodies, Animator, audio, textures, the Android Java bridge and the
// coroutine waits). Not the real engine: no rendering, sound, physics simulation or device.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using BigGustave;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        static Dictionary<string, int> values;
        static string File => Path.Combine(Application.persistentDataPath, "prefs.txt");

        // Read on first use; written by Save and when the process ends.
        static Dictionary<string, int> Values()
        {
            if (values == null)
            {
                values = System.IO.File.Exists(File)
                    ? System.IO.File.ReadAllLines(File).Select(l => l.Split('=')).ToDictionary(p => p[0], p => int.Parse(p[1]))
                    : new Dictionary<string, int>();
                AppDomain.CurrentDomain.ProcessExit += (s, e) => Save();
            }
            return values;
        }

        public static int GetInt(string key) => Values().TryGetValue(key, out int v) ? v : 0;
        public static void SetInt(string key, int value) => Values()[key] = value;
        public static bool HasKey(string key) => Values().ContainsKey(key);
        public static void DeleteAll() => Values().Clear();
        public static void Save() => System.IO.File.WriteAllLines(File, Values().Select(p => p.Key + "=" + p.Value));
    }

    public class TextAsset : Object
    {
        public string text { get; }
        public TextAsset(string text) { this.text = text; }
    }

    public static class Resources
    {
        public static Object Load(string path)
        {
            if (Host.assets.TryGetValue(path, out Object asset))
                return asset;
            string file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ".txt");
            return System.IO.File.Exists(file) ? new TextAsset(System.IO.File.ReadAllText(file)) { name = path } : null;
        }

        public static Object Load(string path, Type systemTypeInstance)
        {
            Object asset = Load(path);
            return systemTypeInstance.IsInstanceOfType(asset) ? asset : null;
        }
    }

    public static class Input
    {
        /// <summary>
        /// Only button 0 can report a press here, where Unity also reports the right and middle
        /// buttons.
        /// </summary>
        public static bool GetMouseButtonDown(int button) => button == 0 && Host.clicked;
        public static Vector3 mousePosition => Host.mouse;
        /// <summary>
        /// An axis with no value set gives 0 here, where Unity throws for an axis that is not set
        /// up.
        /// </summary>
        public static float GetAxis(string axisName) => Host.axes.TryGetValue(axisName, out float v) ? v : 0;
    }

    public class Camera : Behaviour
    {
        /// <summary>
        /// Here the first enabled camera is main, where Unity takes the first enabled camera tagged
        /// MainCamera.
        /// </summary>
        public static Camera main => Host.Live<Camera>().FirstOrDefault(c => c.enabled);

        // Looks along +z from the camera's position with a 60 degree vertical field of view.
        public Ray ScreenPointToRay(Vector3 pos)
        {
            // The camera's rotation and its own field of view are ignored here, unlike Unity.
            float f = (float)Math.Tan(Math.PI / 6) / (Screen.height / 2f);
            return new Ray(transform.position, new Vector3((pos.x - Screen.width / 2f) * f, (pos.y - Screen.height / 2f) * f, 1));
        }
    }

    public struct Ray
    {
        public Vector3 origin, direction;

        public Ray(Vector3 origin, Vector3 direction)
        {
            this.origin = origin;
            this.direction = direction * (1 / (float)Math.Sqrt(direction.x * direction.x + direction.y * direction.y + direction.z * direction.z));
        }
    }

    public struct RaycastHit
    {
        public Vector3 point, normal;
    }

    public class BoxCollider : Behaviour
    {
        public Vector3 size = Vector3.one;
    }

    public static class Physics
    {
        // The nearest enabled box on an active object that the ray enters, with that face's normal.
        public static bool Raycast(Ray ray, out RaycastHit hitInfo)
        {
            hitInfo = default;
            float best = float.MaxValue;
            foreach (BoxCollider box in Host.Live<BoxCollider>().Where(b => b.enabled))
            {
                // Each box is treated as axis-aligned at its transform's position, with rotation,
                // scale and collider centre ignored, unlike Unity's colliders.
                float[] o = A(ray.origin), d = A(ray.direction), c = A(box.transform.position), h = A(box.size * 0.5f);
                float near = float.MinValue, far = float.MaxValue;
                int axis = 0;
                for (int i = 0; i < 3; i++)
                {
                    if (d[i] == 0)
                    {
                        if (Math.Abs(o[i] - c[i]) > h[i])
                            far = -1;
                        continue;
                    }
                    float t1 = (c[i] - h[i] - o[i]) / d[i], t2 = (c[i] + h[i] - o[i]) / d[i];
                    if (Math.Min(t1, t2) > near)
                    {
                        near = Math.Min(t1, t2);
                        axis = i;
                    }
                    far = Math.Min(far, Math.Max(t1, t2));
                }
                if (near <= far && near >= 0 && near < best)
                {
                    best = near;
                    float[] n = new float[3];
                    n[axis] = d[axis] > 0 ? -1 : 1;
                    hitInfo = new RaycastHit { point = ray.origin + ray.direction * near, normal = new Vector3(n[0], n[1], n[2]) };
                }
            }
            return best < float.MaxValue;
        }

        static float[] A(Vector3 v) => new[] { v.x, v.y, v.z };
    }

    public class Rigidbody2D : Component
    {
        public float gravityScale = 1;
    }

    public class Collider2D : Behaviour { }

    public class CircleCollider2D : Collider2D { }

    // Plays no clips: it keeps the state it was last told to play and its bools.
    public class Animator : Behaviour
    {
        public float speed = 1;
        public string state;
        Dictionary<string, bool> bools = new Dictionary<string, bool>();

        public void Play(string stateName) => state = stateName;
        public void Play(string stateName, int layer, float normalizedTime) => state = stateName;
        public void SetBool(string name, bool value) => bools[name] = value;
        public bool GetBool(string name) => bools.TryGetValue(name, out bool v) && v;
    }

    public class AudioClip : Object { }

    // Makes no sound.
    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool isPlaying { get; private set; }
        public void Play() => isPlaying = true;
        public void Stop() => isPlaying = false;
        /// <summary>
        /// Unity plays the clip from a temporary object, while this stub only prints the clip's
        /// name to the console.
        /// </summary>
        public static void PlayClipAtPoint(AudioClip clip, Vector3 position, float volume) => Console.WriteLine("PlayClipAtPoint " + clip?.name);
    }

    public enum TextureFormat { RGB24 }

    // Holds no pixels: the screen it reads is blank, and PNGs go through BigGustave.
    public class Texture2D : Object
    {
        public int width { get; private set; }
        public int height { get; private set; }

        public Texture2D(int width, int height) { this.width = width; this.height = height; }
        public Texture2D(int width, int height, TextureFormat textureFormat, bool mipChain) : this(width, height) { }

        public void ReadPixels(Rect source, int destX, int destY) { }
        public void Apply() { }
        public byte[] EncodeToPNG() => PngBuilder.Create(width, height, false).Save();

        public bool LoadImage(byte[] data)
        {
            Png png = Png.Open(data);
            width = png.Width;
            height = png.Height;
            return true;
        }
    }

    public class Sprite : Object
    {
        /// <summary>
        /// The sprite keeps neither the texture nor the rect, unlike the sprite from Unity's
        /// Sprite.Create.
        /// </summary>
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot) => new Sprite();
    }

    // Stands for the few Java objects of the device that MyShare asks for; any other member throws.
    public class AndroidJavaObject
    {
        readonly string kind, path;

        internal AndroidJavaObject(string kind, string path) { this.kind = kind; this.path = path; }

        public T GetStatic<T>(string fieldName) => kind == "com.unity3d.player.UnityPlayer" && fieldName == "currentActivity"
            ? (T)(object)new AndroidJavaObject("activity", null)
            : throw new Exception("no Java field " + fieldName + " on " + kind);

        public T Call<T>(string methodName)
        {
            object result = (kind, methodName) switch
            {
                ("activity", "getApplicationContext") => new AndroidJavaObject("context", null),
                ("context", "getFilesDir") => new AndroidJavaObject("file", Application.persistentDataPath),
                ("context", "getCacheDir") => new AndroidJavaObject("file", Directory.CreateDirectory(Path.Combine(Application.persistentDataPath, "..", "cache")).FullName),
                ("file", "getCanonicalPath") => Path.GetFullPath(path),
                _ => throw new Exception("no Java method " + methodName + " on " + kind)
            };
            return (T)result;
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className, null) { }
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public class WaitForEndOfFrame { }
}

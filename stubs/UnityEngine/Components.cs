// Stand-in for the Unity engine's components and services that the game's scripts call: audio,
// animation, particles, renderers, cameras, colliders and rays, input, screen, application, scene
// loading by index, PlayerPrefs and WWW. Plain state, and a trace line for each change a person
// would see or hear.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine
{
    public class AudioClip : Object
    {
    }

    public class AudioSource : Component
    {
        public AudioClip clip;
        public float pitch = 1;

        public bool isPlaying { get; private set; }

        public void Play()
        {
            isPlaying = true;
            Engine.Print("sound: play " + name);
        }

        public void Stop()
        {
            if (!isPlaying)
                return;
            isPlaying = false;
            Engine.Print("sound: stop " + name);
        }

        public void PlayOneShot(AudioClip clip) => Engine.Print("sound: play " + name);
    }

    public static class AudioListener
    {
        internal static float level = 1;

        public static bool pause;

        public static float volume
        {
            get { return level; }
            set
            {
                if (level == value)
                    return;
                level = value;
                Engine.Print("volume: " + Engine.Num(value));
            }
        }
    }

    public class Animator : Component
    {
        private readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();

        public void SetBool(string name, bool value)
        {
            if (bools.TryGetValue(name, out bool old) ? old == value : !value)
                return;
            bools[name] = value;
            Engine.Print("anim: " + this.name + " " + name + " = " + value);
        }

        public void SetTrigger(string name) => Engine.Print("anim: " + this.name + " trigger " + name);
    }

    public class ParticleSystem : Component
    {
        public void Play() => Engine.Print("particles: play " + name);
    }

    public class SkinnedMeshRenderer : Behaviour
    {
    }

    public class Camera : Behaviour
    {
        /// <summary>The enabled camera tagged "MainCamera".</summary>
        public static Camera main =>
            GameObject.FindGameObjectsWithTag("MainCamera").Select(o => o.GetComponent<Camera>()).FirstOrDefault(c => c != null && c.enabled);

        /// <summary>Orthographic, one world unit a pixel: a ray from (x, y, camera z) along +z.</summary>
        public Ray ScreenPointToRay(Vector3 position) => new Ray(new Vector3(position.x, position.y, transform.position.z), Vector3.forward);
    }

    public class Collider : Behaviour
    {
    }

    public class BoxCollider : Collider
    {
        public Vector3 size = Vector3.one;
    }

    public static class Physics
    {
        /// <summary>Tests each enabled collider of an active object as a box around its object's position;
        /// the nearest hit wins. No gravity and no collisions.</summary>
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance)
        {
            hitInfo = default;
            float nearest = float.PositiveInfinity;
            foreach (Collider c in Object.FindObjectsOfType<Collider>().Where(c => c.enabled))
            {
                Vector3 half = (c is BoxCollider box ? box.size : Vector3.one) * 0.5f;
                Vector3 center = c.transform.position;
                float near = 0, far = maxDistance;
                if (Slab(ray.origin.x, ray.direction.x, center.x, half.x, ref near, ref far)
                    && Slab(ray.origin.y, ray.direction.y, center.y, half.y, ref near, ref far)
                    && Slab(ray.origin.z, ray.direction.z, center.z, half.z, ref near, ref far)
                    && near < nearest)
                {
                    nearest = near;
                    hitInfo = new RaycastHit { collider = c };
                }
            }
            return hitInfo.collider != null;
        }

        private static bool Slab(float origin, float direction, float center, float half, ref float near, ref float far)
        {
            if (direction == 0)
                return Math.Abs(origin - center) <= half;
            float t1 = (center - half - origin) / direction, t2 = (center + half - origin) / direction;
            near = Math.Max(near, Math.Min(t1, t2));
            far = Math.Min(far, Math.Max(t1, t2));
            return near <= far;
        }
    }

    public enum KeyCode
    {
        None,
        Escape
    }

    /// <summary>Set by the player for one frame.</summary>
    public static class Input
    {
        internal static KeyCode key;
        internal static bool mouseDown;
        internal static float mouseX;

        public static Vector3 mousePosition { get; internal set; }

        public static bool GetKeyDown(KeyCode key) => key != KeyCode.None && Input.key == key;

        public static bool GetMouseButtonDown(int button) => button == 0 && mouseDown;

        public static float GetAxis(string axisName) => axisName == "Mouse X" ? mouseX : 0;

        internal static void Clear()
        {
            key = KeyCode.None;
            mouseDown = false;
            mouseX = 0;
        }
    }

    public static class SleepTimeout
    {
        public const int NeverSleep = -1;
    }

    public static class Screen
    {
        public static int sleepTimeout;
    }

    public enum NetworkReachability
    {
        NotReachable,
        ReachableViaCarrierDataNetwork,
        ReachableViaLocalAreaNetwork
    }

    public static class Application
    {
        public static string identifier => "com.samplestudio.city";

        public static NetworkReachability internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;

        public static void OpenURL(string url) => Engine.Print("url: " + url);

        public static void Quit()
        {
            Engine.Print("quit");
            Engine.QuitRequested = true;
        }

        public static void LoadLevel(int index) => Engine.LoadLater(index.ToString(CultureInfo.InvariantCulture));

        public static AsyncOperation LoadLevelAsync(string levelName)
        {
            AsyncOperation op = new AsyncOperation(levelName);
            Engine.loading.Add(op);
            return op;
        }
    }

    /// <summary>A scene load whose progress rises over a few frames; then the scene loads.</summary>
    public class AsyncOperation
    {
        private readonly string scene;

        internal AsyncOperation(string scene)
        {
            this.scene = scene;
        }

        public float progress { get; private set; }
        public bool isDone { get; private set; }

        internal void Advance()
        {
            if (progress < 0.9f)
            {
                progress = Mathf.Min(0.9f, progress + 0.3f);
                return;
            }
            isDone = true;
            Engine.loading.Remove(this);
            Engine.LoadLater(scene);
        }
    }

    /// <summary>In memory; Save also writes the file that the player names.</summary>
    public static class PlayerPrefs
    {
        internal static readonly SortedDictionary<string, object> values = new SortedDictionary<string, object>(StringComparer.Ordinal);

        public static int GetInt(string key, int defaultValue = 0) => values.TryGetValue(key, out object v) && v is int i ? i : defaultValue;

        public static float GetFloat(string key, float defaultValue = 0) => values.TryGetValue(key, out object v) && v is float f ? f : defaultValue;

        public static string GetString(string key, string defaultValue = "") => values.TryGetValue(key, out object v) && v is string s ? s : defaultValue;

        public static void SetInt(string key, int value) => values[key] = value;

        public static void SetFloat(string key, float value) => values[key] = value;

        public static void SetString(string key, string value) => values[key] = value;

        public static void DeleteAll() => values.Clear();

        public static void Save()
        {
            if (Engine.prefsFile == null)
                return;
            File.WriteAllLines(Engine.prefsFile, values.Select(p => p.Key + "\t" + (p.Value is int ? "i" : p.Value is float ? "f" : "s") + "\t"
                + Convert.ToString(p.Value, CultureInfo.InvariantCulture)));
        }
    }

    /// <summary>A real GET of the URL (http:, file:) on a background task.</summary>
    public class WWW
    {
        private static readonly HttpClient http = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };
        private readonly Task<byte[]> task;

        public WWW(string url)
        {
            task = Task.Run(() => Fetch(url));
            Engine.downloads.Add(this);
        }

        private static Task<byte[]> Fetch(string url)
        {
            Uri uri = new Uri(url);
            return uri.IsFile ? File.ReadAllBytesAsync(uri.LocalPath) : http.GetByteArrayAsync(uri);
        }

        public bool isDone => task.IsCompleted;
        public byte[] bytes => task.IsCompletedSuccessfully ? task.Result : new byte[0];
        public string text => Encoding.UTF8.GetString(bytes);
        public string error => task.IsFaulted ? task.Exception.GetBaseException().Message : null;

        internal bool Wait(int milliseconds) => ((IAsyncResult)task).AsyncWaitHandle.WaitOne(milliseconds);

        /// <summary>Releases the finished download's wait handle.</summary>
        public void Dispose() => task.Dispose();

        /// <summary>The texture takes the PNG's width and height.</summary>
        public void LoadImageIntoTexture(Texture2D texture)
        {
            byte[] b = bytes;
            if (b.Length < 24 || b[1] != 'P' || b[2] != 'N' || b[3] != 'G')
                return;
            texture.width = (b[16] << 24) | (b[17] << 16) | (b[18] << 8) | b[19];
            texture.height = (b[20] << 24) | (b[21] << 16) | (b[22] << 8) | b[23];
        }
    }

    public class Texture2D : Object
    {
        public Texture2D(int width, int height)
        {
            this.width = width;
            this.height = height;
        }

        public int width { get; internal set; }
        public int height { get; internal set; }
    }

    public class Sprite : Object
    {
        public Texture2D texture { get; private set; }

        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot) => new Sprite { texture = texture };
    }
}

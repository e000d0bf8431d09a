// Stand-in for the Unity engine (not the engine itself): time, input, camera, plain renderers,
// sound sources that only keep time, saved preferences and the console. Nothing is drawn or heard.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine.SocialPlatforms;

namespace UnityEngine
{
    /// <summary>
    /// Frame input is set from outside and cleared at frame end, the camera maps screen, viewport
    /// and world points through its orthographic half-size, and preferences stay in memory until
    /// Save writes them.
    /// </summary>
    public static class Time
    {
        /// <summary>The frame's step in Update, the fixed step in FixedUpdate.</summary>
        public static float deltaTime { get; internal set; } = Engine.FrameTime;
        public static float time { get; internal set; }
    }

    public enum RuntimePlatform { LinuxPlayer, Android }

    public static class Application
    {
        public static int targetFrameRate { get; set; } = -1;
        /// <summary>
        /// Always LinuxPlayer, where Unity reports the platform the game runs on.
        /// </summary>
        public static RuntimePlatform platform => RuntimePlatform.LinuxPlayer;

        /// <summary>Logs the address that a phone would open.</summary>
        public static void OpenURL(string url) { Debug.Log("OpenURL: " + url); }
    }

    public static class Screen
    {
        public static int width { get; set; } = 1150;
        public static int height { get; set; } = 1536;
    }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }
        public static void LogWarning(object message) { Console.WriteLine("Warning: " + message); }
        public static void LogError(object message) { Console.WriteLine("Error: " + message); }
    }

    public enum KeyCode { A, S }
    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    public struct Touch
    {
        public Vector2 position;
        public TouchPhase phase;
    }

    /// <summary>The host sets what happens in the next frame; it is cleared when the frame ends.</summary>
    public static class Input
    {
        static bool _down, _up;
        static KeyCode? _key;
        static Touch? _touch;
        public static Vector3 mousePosition { get; private set; }

        public static void SetMouse(bool down, bool up, Vector3 position) { _down = down; _up = up; mousePosition = position; }
        public static void SetKeyDown(KeyCode key) { _key = key; }
        public static void SetTouch(Touch touch) { _touch = touch; mousePosition = touch.position; }

        internal static void EndFrame() { _down = _up = false; _key = null; _touch = null; }

        /// <summary>
        /// Only button 0 is ever down or up here; Unity also reports buttons 1 and 2.
        /// </summary>
        public static bool GetMouseButtonDown(int button) => button == 0 && _down;
        public static bool GetMouseButtonUp(int button) => button == 0 && _up;
        public static bool GetKeyDown(KeyCode key) => _key == key;
        public static int touchCount => _touch.HasValue ? 1 : 0;
        /// <summary>
        /// Ignores index and throws InvalidOperationException when no touch is set; Unity picks the
        /// touch by index.
        /// </summary>
        public static Touch GetTouch(int index) => _touch.Value;
    }

    /// <summary>Orthographic, looking along z from its transform's position.</summary>
    public class Camera : Behaviour
    {
        public float orthographicSize = 5;
        public float nearClipPlane = 0.3f;

        /// <summary>
        /// Returns any Camera found, where Unity returns an enabled camera tagged MainCamera.
        /// </summary>
        public static Camera main => Object.FindObjectOfType<Camera>();

        Vector2 Half => new Vector2(orthographicSize * Screen.width / Screen.height, orthographicSize);

        public Vector3 ViewportToWorldPoint(Vector3 p) =>
            transform.position + new Vector3((p.x * 2 - 1) * Half.x, (p.y * 2 - 1) * Half.y, p.z);

        public Vector3 ScreenToWorldPoint(Vector3 p) => ViewportToWorldPoint(new Vector3(p.x / Screen.width, p.y / Screen.height, p.z));

        public Vector3 WorldToScreenPoint(Vector3 p)
        {
            Vector3 d = p - transform.position;
            return new Vector3((d.x / Half.x + 1) / 2 * Screen.width, (d.y / Half.y + 1) / 2 * Screen.height, d.z);
        }
    }

    /// <summary>Placeholder art: a name and a size in world units.</summary>
    public class Sprite : Object
    {
        public Vector2 size;
        public Sprite(string name, Vector2 size) { this.name = name; this.size = size; }
    }

    public class Renderer : Component
    {
        public bool enabled { get; set; } = true;
        public virtual Bounds bounds => new Bounds(transform.position, Vector3.zero);
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite { get; set; }
        public Color color { get; set; } = Color.white;

        /// <summary>The sprite's size times the world scale, around the position.</summary>
        public override Bounds bounds
        {
            get
            {
                Vector3 s = transform.lossyScale, size = sprite is null ? Vector3.zero : (Vector3)sprite.size;
                return new Bounds(transform.position, new Vector3(Math.Abs(size.x * s.x), Math.Abs(size.y * s.y)));
            }
        }
    }

    public class MeshRenderer : Renderer { }

    public class TextMesh : Component
    {
        public string text { get; set; } = "";
    }

    public enum TextureFormat { RGB24 }

    public class Texture2D : Object
    {
        public int width, height;
        public Texture2D(int width, int height, TextureFormat format, bool mipmap) { this.width = width; this.height = height; }
        /// <summary>
        /// ReadPixels and Apply do nothing here; in Unity they copy screen pixels into the texture
        /// and upload it.
        /// </summary>
        public void ReadPixels(Rect source, int destX, int destY) { }
        public void Apply() { }
    }

    public enum TextAnchor { UpperLeft }

    public class GUIStyleState
    {
        public Color textColor;
    }

    public class GUIStyle
    {
        public TextAnchor alignment;
        public int fontSize;
        public GUIStyleState normal = new GUIStyleState();
    }

    public static class GUI
    {
        /// <summary>The last label drawn, for the host to show.</summary>
        public static string LastLabel { get; private set; }
        public static void Label(Rect position, string text, GUIStyle style) { LastLabel = text; }
    }

    public class AudioClip : Object
    {
        public float length;
        public AudioClip(string name, float length) { this.name = name; this.length = length; }
    }

    /// <summary>Playing marks the source busy for the clip's length on game time.</summary>
    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float pitch = 1, volume = 1;
        float _until = -1;

        public bool isPlaying => Time.time < _until;
        public void Play() { PlayDelayed(0); }
        /// <summary>
        /// Pitch is ignored, though in Unity it changes how long a clip plays.
        /// </summary>
        public void PlayDelayed(float delay) { _until = Time.time + delay + (clip is null ? 0 : clip.length); }
        public void PlayOneShot(AudioClip oneShot) { _until = Math.Max(_until, Time.time + oneShot.length); }
    }

    /// <summary>
    /// Kept in a text file named by the PLAYERPREFS environment variable (default: playerprefs.prefs in
    /// the working folder), read at the first use and written by Save.
    /// </summary>
    public static class PlayerPrefs
    {
        static Dictionary<string, string> _values;

        public static string Path => Environment.GetEnvironmentVariable("PLAYERPREFS") ?? "playerprefs.prefs";

        static Dictionary<string, string> Values
        {
            get
            {
                if (_values == null)
                {
                    _values = new Dictionary<string, string>();
                    if (File.Exists(Path))
                    {
                        foreach (string line in File.ReadAllLines(Path).Where(l => l.Contains('=')))
                        {
                            _values[line.Substring(0, line.IndexOf('='))] = line.Substring(line.IndexOf('=') + 1);
                        }
                    }
                }
                return _values;
            }
        }

        public static bool HasKey(string key) => Values.ContainsKey(key);
        public static int GetInt(string key, int defaultValue = 0) => HasKey(key) ? int.Parse(Values[key], CultureInfo.InvariantCulture) : defaultValue;
        public static void SetInt(string key, int value) { Values[key] = value.ToString(CultureInfo.InvariantCulture); }
        public static float GetFloat(string key, float defaultValue = 0) => HasKey(key) ? float.Parse(Values[key], CultureInfo.InvariantCulture) : defaultValue;
        public static void SetFloat(string key, float value) { Values[key] = value.ToString("R", CultureInfo.InvariantCulture); }
        public static void Save() { File.WriteAllLines(Path, Values.Select(p => p.Key + "=" + p.Value)); }
    }

    /// <summary>No player signs in on this machine.</summary>
    public static class Social
    {
        class User : ILocalUser { public bool authenticated => false; }
        class Platform : ISocialPlatform { public ILocalUser localUser { get; } = new User(); }
        public static ISocialPlatform Active { get; } = new Platform();
    }
}

namespace UnityEngine.SocialPlatforms
{
    public interface ILocalUser { bool authenticated { get; } }
    public interface ISocialPlatform { ILocalUser localUser { get; } }
}

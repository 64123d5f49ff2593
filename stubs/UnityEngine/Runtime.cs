// Stand-in for the Unity engine (not Unity's code): time, input, immediate GUI (recorded, not
// drawn), the application, prefs, sound and animation state. Devices print a line as they act.
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public enum KeyCode { Space, Escape, LeftControl, F, G }
    public enum TouchPhase { Began, Moved }
    public enum RuntimePlatform { WindowsEditor }
    public enum PlayMode { StopSameLayer, StopAll }
    public enum AndroidActivityIndicatorStyle { Large }

    [System.AttributeUsage(System.AttributeTargets.Class)]
    public sealed class AddComponentMenu : System.Attribute { public AddComponentMenu(string menuName) { } }

    public static class Time
    {
        public static float time { get; internal set; }
        public static float timeScale = 1f;
        /// <summary>
        /// A fixed sixtieth of a second scaled by timeScale, whereas Unity measures the real frame
        /// time.
        /// </summary>
        public static float deltaTime => timeScale / 60f;
    }

    public struct Touch
    {
        public Vector2 position;
        public TouchPhase phase;
    }

    /// <summary>This frame's input, set by the host.</summary>
    public static class Input
    {
        internal static readonly List<Touch> touches = new List<Touch>();
        internal static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>();
        internal static float mouseX, mouseY;
        public static int touchCount => touches.Count;
        public static Touch GetTouch(int index) => touches[index];
        public static bool GetKey(KeyCode key) => keys.Contains(key);
        /// <summary>
        /// Answers exactly as GetKey, true every frame the key is in the set, whereas Unity's
        /// GetKeyDown is true only in the frame the key goes down.
        /// </summary>
        public static bool GetKeyDown(KeyCode key) => keys.Contains(key);
        public static float GetAxis(string axisName) => axisName == "Mouse X" ? mouseX : axisName == "Mouse Y" ? mouseY : 0f;
        internal static void Clear() { touches.Clear(); keys.Clear(); mouseX = mouseY = 0f; }
    }

    public sealed class Event
    {
        public static Event current { get; } = new Event();
        public Vector2 mousePosition;
    }

    public static class Screen
    {
        public static int width => 1280;
        /// <summary>
        /// Fixed at 1280 by 720, whereas Unity reports the actual screen.
        /// </summary>
        public static int height => 720;
    }

    public class Texture : Object { }
    public sealed class Texture2D : Texture { }
    public sealed class GUIStyle { public string name; public int fontSize; }
    public sealed class GUISkin : Object { public GUIStyle[] customStyles; }

    /// <summary>What one GUI call drew this frame: a texture, a label or a button.</summary>
    public sealed class Drawn
    {
        public string kind, name;
        public Rect rect;
        public override string ToString() => $"{kind} {name} {rect}";
    }

    public static class GUI
    {
        internal static Vector2? click;
        public static GUISkin skin { get; set; }
        static void Record(string kind, string name, Rect rect) => Host.Drawn.Add(new Drawn { kind = kind, name = name, rect = rect });

        /// <summary>True in the frame of a click inside rect; the first button that takes a click uses it up.</summary>
        public static bool Button(Rect position, string text, GUIStyle style)
        {
            Record("button", style.name, position);
            if (click == null || !position.Contains(click.Value)) return false;
            click = null;
            return true;
        }
        public static void DrawTexture(Rect position, Texture image) => Record("texture", image?.name, position);
        public static void Label(Rect position, string text, GUIStyle style) => Record("label", text, position);
    }

    public sealed class AsyncOperation
    {
        internal string level;
        public float progress { get; internal set; }
        public bool isDone { get; internal set; }
    }

    public static class Application
    {
        /// <summary>
        /// Always WindowsEditor, whatever the machine.
        /// </summary>
        public static RuntimePlatform platform => RuntimePlatform.WindowsEditor;
        public static string loadedLevelName => Host.Scene;
        public static void LoadLevel(string name) { Host.nextScene = name; }
        public static AsyncOperation LoadLevelAsync(string name) => Host.loading = new AsyncOperation { level = name };
        public static void Quit() { Host.Print("[quit]"); Host.QuitAsked = true; }
        public static void OpenURL(string url) => Host.Print("[url] " + url);
    }

    /// <summary>Saved values; Save writes them to Host.PrefsFile when one is set.</summary>
    public static class PlayerPrefs
    {
        internal static readonly Dictionary<string, string> values = new Dictionary<string, string>();
        public static string GetString(string key) => values.TryGetValue(key, out string v) && !v.StartsWith("int:") ? v.Substring(4) : "";
        public static int GetInt(string key) => values.TryGetValue(key, out string v) && v.StartsWith("int:") ? int.Parse(v.Substring(4)) : 0;
        public static void SetString(string key, string value) { values[key] = "str:" + value; }
        public static void SetInt(string key, int value) { values[key] = "int:" + value; }
        public static void Save()
        {
            if (Host.PrefsFile != null) File.WriteAllLines(Host.PrefsFile, values.Select(p => p.Key + "\t" + p.Value));
        }
        internal static void Load()
        {
            values.Clear();
            if (Host.PrefsFile != null && File.Exists(Host.PrefsFile))
                foreach (string[] line in File.ReadAllLines(Host.PrefsFile).Select(l => l.Split('\t')))
                    values[line[0]] = line[1];
        }
    }

    public sealed class AudioClip : Object { }
    public static class AudioListener { public static float volume = 1f; }

    public sealed class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool isPlaying { get; private set; }
        /// <summary>
        /// isPlaying stays true until Stop, whereas Unity clears it once a non-looping clip ends.
        /// </summary>
        public void Play() { isPlaying = true; Host.Print("[audio] play " + clip?.name); }
        public void Stop() { isPlaying = false; Host.Print("[audio] stop " + clip?.name); }
        public void PlayOneShot(AudioClip clip, float volumeScale = 1f) => Host.Print("[audio] play " + clip?.name);
        public static void PlayClipAtPoint(AudioClip clip, Vector3 position) => Host.Print("[audio] play " + clip?.name);
    }

    public sealed class AnimationClip : Object { public float length = 1f; }
    public sealed class AnimationState { public string name; public float length; public int layer; }

    /// <summary>Which clips play: a clip plays from Play until its length has passed in game time.</summary>
    public sealed class Animation : Behaviour
    {
        Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();
        Dictionary<string, float> ends = new Dictionary<string, float>();

        public void AddClip(AnimationClip clip, string newName) { states[newName] = new AnimationState { name = newName, length = clip.length }; }
        public AnimationState this[string name] => states.TryGetValue(name, out var s) ? s : null;
        public bool Play(string animation, PlayMode mode = PlayMode.StopSameLayer)
        {
            if (!states.TryGetValue(animation, out var s)) { Debug.Log("The animation state " + animation + " could not be played"); return false; }
            foreach (string other in ends.Keys.ToList())
                if (mode == PlayMode.StopAll || states[other].layer == s.layer) ends.Remove(other);
            ends[animation] = Time.time + s.length;
            return true;
        }
        /// <summary>
        /// Plays at once with no blend and ignores fadeLength, whereas Unity fades over that time.
        /// </summary>
        public void CrossFade(string animation, float fadeLength = 0.3f, PlayMode mode = PlayMode.StopSameLayer) => Play(animation, mode);
        public bool IsPlaying(string name) => ends.TryGetValue(name, out float end) && Time.time < end;
        internal override void Copied()
        {
            base.Copied();
            states = states.ToDictionary(p => p.Key, p => new AnimationState { name = p.Value.name, length = p.Value.length, layer = p.Value.layer });
            ends = new Dictionary<string, float>(ends);
        }
    }

    public static class Debug
    {
        public static void Log(object message) => Host.Print("[log] " + message);
        public static void DrawLine(Vector3 start, Vector3 end, Color color) { }
        public static void DrawRay(Vector3 start, Vector3 dir, Color color) { }
    }

    /// <summary>The device's spinner: nothing to show here.</summary>
    public static class Handheld
    {
        public static void SetActivityIndicatorStyle(AndroidActivityIndicatorStyle style) { }
        public static void StartActivityIndicator() { }
    }
}

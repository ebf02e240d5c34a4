// Stand-in for Unity's runtime services the game's scripts call: Time, Debug, Input, Screen,
// Application, GUI, PlayerPrefs, WWW, Physics. No renderer, device or network stack: GUI only
// tests the host's pending click, Physics has no colliders, WWW reads file:// and http:// addresses.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public static class Time
    {
        public static float time;
        public static float deltaTime;
    }

    public static class Debug
    {
        /// <summary>Kept in Engine.Lines, not printed: the player does not see the game's debug lines.</summary>
        public static void Log(object message) { Engine.Lines.Add("[log] " + message); }

        public static void LogError(object message) { Engine.Print("[error] " + message); }
    }

    public enum KeyCode { None, Escape }

    public static class Input
    {
        internal static readonly HashSet<KeyCode> pressed = new HashSet<KeyCode>();

        /// <summary>True in the frame after the host pressed the key.</summary>
        public static bool GetKeyDown(KeyCode key) { return pressed.Contains(key); }

        public static void Press(KeyCode key) { pressed.Add(key); }
    }

    public static class Screen
    {
        public static int width = 800;
        public static int height = 480;
    }

    public static class Application
    {
        public static string persistentDataPath = "data";

        public static void OpenURL(string url) { Engine.Print("[url] open " + url); }
    }

    public static class GUI
    {
        internal static Vector2? click;

        /// <summary>A touch at that screen point, seen by the OnGUI buttons of the next frame.</summary>
        public static void Tap(float x, float y) { click = new Vector2(x, y); }

        /// <summary>True when the pending touch lies in the button; the touch is then used up.</summary>
        public static bool Button(Rect position, string text)
        {
            if (click == null || !position.Contains(click.Value)) return false;
            click = null;
            return true;
        }

        public static void DrawTexture(Rect position, Texture texture) { }
    }

    public struct LayerMask
    {
        public int value;
        public static implicit operator int(LayerMask mask) { return mask.value; }
    }

    public class Collider : Component { }

    public struct RaycastHit
    {
        public Collider collider;
    }

    public static class Physics
    {
        /// <summary>The stand-in scene has no colliders, so nothing is ever in the way.</summary>
        public static bool Linecast(Vector3 start, Vector3 end, out RaycastHit hitInfo, int layerMask)
        {
            hitInfo = default(RaycastHit);
            return false;
        }
    }

    /// <summary>Player settings kept in a small file under Application.persistentDataPath.</summary>
    public static class PlayerPrefs
    {
        static Dictionary<string, string> values;
        static string loadedFrom;

        static string FilePath { get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt"); } }

        static Dictionary<string, string> Values
        {
            get
            {
                if (values == null || loadedFrom != FilePath)
                {
                    loadedFrom = FilePath;
                    values = new Dictionary<string, string>();
                    if (File.Exists(FilePath))
                        foreach (string line in File.ReadAllLines(FilePath))
                        {
                            int tab = line.IndexOf('\t');
                            if (tab > 0) values[line.Substring(0, tab)] = line.Substring(tab + 1).Replace("\\n", "\n");
                        }
                }
                return values;
            }
        }

        /// <summary>Forgets what was read, so the next read loads the file again, as after a restart.</summary>
        public static void Reload() { values = null; }

        public static int GetInt(string key, int defaultValue = 0) { return Values.TryGetValue(key, out string v) && int.TryParse(v, out int i) ? i : defaultValue; }
        public static float GetFloat(string key, float defaultValue = 0) { return Values.TryGetValue(key, out string v) && float.TryParse(v, NumberStyles.Float, CultureInfo.InvariantCulture, out float f) ? f : defaultValue; }
        public static void SetInt(string key, int value) { Values[key] = value.ToString(CultureInfo.InvariantCulture); }
        public static void SetFloat(string key, float value) { Values[key] = value.ToString("R", CultureInfo.InvariantCulture); }

        public static void Save()
        {
            Directory.CreateDirectory(Application.persistentDataPath);
            File.WriteAllLines(FilePath, Values.Select(p => p.Key + "\t" + p.Value.Replace("\n", "\\n")));
        }
    }

    /// <summary>Fetches an address; file:// reads the file, http:// asks the server. Done once it returns.</summary>
    public class WWW
    {
        public byte[] bytes;
        public string error;
        public bool isDone = true;

        public WWW(string url)
        {
            try
            {
                if (url.StartsWith("file://"))
                    bytes = File.ReadAllBytes(new Uri(url).LocalPath);
                else
                    using (var http = new System.Net.Http.HttpClient { Timeout = TimeSpan.FromSeconds(10) })
                        bytes = http.GetByteArrayAsync(url).GetAwaiter().GetResult();
            }
            catch (Exception e)
            {
                error = e.Message;
                bytes = new byte[0];
            }
        }

        public string text { get { return System.Text.Encoding.UTF8.GetString(bytes); } }
    }
}

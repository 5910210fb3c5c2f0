// Stands in for the Unity engine: time, input, screen, application, saved preferences, the immediate
// GUI and file downloads.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
    public static class Time
    {
        public static float deltaTime { get; internal set; }
        /// <summary>
        /// Unity lets scripts set fixedDeltaTime, but here it has no setter and is always 0.02.
        /// </summary>
        public static float fixedDeltaTime { get { return 0.02f; } }
        public static float timeScale = 1f;
        public static float realtimeSinceStartup { get; internal set; }
        public static int frameCount { get; internal set; }
    }

    public enum KeyCode
    {
        None,
        Return,
        Escape,
        Space
    }

    public enum TouchPhase
    {
        Began,
        Moved,
        Stationary,
        Ended,
        Canceled
    }

    public struct Touch
    {
        public TouchPhase phase;
        public Vector2 position;
    }

    public static class Input
    {
        internal static bool mouseDown, mouseHeld, mouseUp;
        internal static KeyCode keyDown;

        public static Vector3 mousePosition { get; internal set; }
        public static Touch[] touches { get; internal set; } = new Touch[0];

        /// <summary>
        /// Unity reports buttons 0, 1 and 2, but here any button other than 0 always reads false,
        /// and the same holds for GetMouseButtonUp and GetMouseButton.
        /// </summary>
        public static bool GetMouseButtonDown(int button)
        {
            return button == 0 && mouseDown;
        }

        public static bool GetMouseButtonUp(int button)
        {
            return button == 0 && mouseUp;
        }

        public static bool GetMouseButton(int button)
        {
            return button == 0 && mouseHeld;
        }

        public static bool GetKeyDown(KeyCode key)
        {
            return key != KeyCode.None && keyDown == key;
        }

        // A key or a mouse button went down this frame.
        public static bool anyKeyDown
        {
            get { return keyDown != KeyCode.None || mouseDown; }
        }
    }

    public static class Screen
    {
        public static int width { get; private set; } = 1024;
        public static int height { get; private set; } = 768;
        public static bool fullScreen { get; private set; }

        // The modes of a usual monitor, of several aspects.
        public static Resolution[] resolutions
        {
            get
            {
                int[] modes = { 640, 480, 800, 600, 1024, 768, 1152, 864, 1280, 720, 1280, 800, 1280, 1024, 1366, 768,
                    1440, 900, 1600, 900, 1680, 1050, 1920, 1080, 1920, 1200, 2560, 1080 };
                Resolution[] list = new Resolution[modes.Length / 2];
                for (int i = 0; i < list.Length; i++)
                {
                    list[i] = new Resolution { width = modes[2 * i], height = modes[2 * i + 1] };
                }
                return list;
            }
        }

        public static void SetResolution(int width, int height, bool fullscreen)
        {
            Screen.width = width;
            Screen.height = height;
            fullScreen = fullscreen;
        }

        internal static void Reset()
        {
            SetResolution(1024, 768, false);
        }
    }

    public static class Application
    {
        internal static string pendingLevel;
        internal static bool quitCancelled;

        public static string loadedLevelName { get; internal set; } = string.Empty;
        public static string dataPath { get; set; } = Path.Combine(AppContext.BaseDirectory, "Data");

        // The level is loaded at the end of the frame.
        public static void LoadLevel(string name)
        {
            pendingLevel = name;
        }

        /// <summary>
        /// Unity's LoadLevelAsync returns an AsyncOperation to poll, but this stub returns nothing
        /// and loads at the end of the frame, just as LoadLevel does.
        /// </summary>
        public static void LoadLevelAsync(string levelName)
        {
            LoadLevel(levelName);
        }

        // Records the URL; nothing is opened.
        public static void OpenURL(string url)
        {
            Host.urls.Add(url);
        }

        // Sends OnApplicationQuit to every object; the program ends unless one of them cancels.
        public static void Quit()
        {
            quitCancelled = false;
            Host.Broadcast("OnApplicationQuit");
            if (!quitCancelled)
            {
                Host.Quitted = true;
            }
        }

        public static void CancelQuit()
        {
            quitCancelled = true;
        }
    }

    // Keeps its keys in one file, written on each change.
    public static class PlayerPrefs
    {
        static readonly Dictionary<string, string> keys = new Dictionary<string, string>();
        static string file;

        internal static void Open(string path)
        {
            file = path;
            keys.Clear();
            string text = path != null && File.Exists(path) ? File.ReadAllText(path) : string.Empty;
            if (text.Trim().Length > 0)
            {
                foreach (KeyValuePair<string, string> k in JsonSerializer.Deserialize<Dictionary<string, string>>(text))
                {
                    keys[k.Key] = k.Value;
                }
            }
        }

        static void Save()
        {
            if (file != null)
            {
                File.WriteAllText(file, JsonSerializer.Serialize(keys));
            }
        }

        /// <summary>
        /// Unity writes preferences to disk only on PlayerPrefs.Save or at quit, but this stub
        /// rewrites the whole file on every Set and on every DeleteKey that removes a key.
        /// </summary>
        static void Set(string key, string value)
        {
            keys[key] = value;
            Save();
        }

        // Values are kept with their kind, so a key read as another kind gives the default.
        static string Get(string key, char kind)
        {
            string v;
            return keys.TryGetValue(key, out v) && v.Length > 0 && v[0] == kind ? v.Substring(1) : null;
        }

        public static bool HasKey(string key)
        {
            return keys.ContainsKey(key);
        }

        public static void DeleteKey(string key)
        {
            if (keys.Remove(key))
            {
                Save();
            }
        }

        public static void SetInt(string key, int value)
        {
            Set(key, "i" + value.ToString(System.Globalization.CultureInfo.InvariantCulture));
        }

        public static int GetInt(string key)
        {
            string v = Get(key, 'i');
            return v == null ? 0 : int.Parse(v, System.Globalization.CultureInfo.InvariantCulture);
        }

        public static void SetFloat(string key, float value)
        {
            Set(key, "f" + value.ToString("R", System.Globalization.CultureInfo.InvariantCulture));
        }

        public static float GetFloat(string key)
        {
            string v = Get(key, 'f');
            return v == null ? 0f : float.Parse(v, System.Globalization.CultureInfo.InvariantCulture);
        }

        public static void SetString(string key, string value)
        {
            Set(key, "s" + value);
        }

        public static string GetString(string key)
        {
            return Get(key, 's') ?? string.Empty;
        }
    }

    // Labels and text fields drawn this frame make up the GUI part of the screen.
    public static class GUI
    {
        internal static readonly List<string> drawn = new List<string>();
        internal static string typed = string.Empty;
        internal static int backspaces;
        static string nextName, focused;

        public static void Label(Rect position, string text, GUIStyle style)
        {
            drawn.Add(text);
        }

        // The focused field takes what was typed, up to its length.
        public static string TextField(Rect position, string text, int maxLength, GUIStyle style)
        {
            string name = nextName;
            nextName = null;
            if (name != null && name == focused)
            {
                text = text ?? string.Empty;
                for (; backspaces > 0; backspaces--)
                {
                    if (text.Length > 0)
                    {
                        text = text.Substring(0, text.Length - 1);
                    }
                }
                foreach (char c in typed)
                {
                    if (text.Length < maxLength)
                    {
                        text += c;
                    }
                }
                typed = string.Empty;
                drawn.Add("[" + text + "_]");
            }
            else
            {
                drawn.Add("[" + text + "]");
            }
            return text;
        }

        public static void SetNextControlName(string name)
        {
            nextName = name;
        }

        public static void FocusControl(string name)
        {
            focused = name;
        }

        internal static void Reset()
        {
            drawn.Clear();
            typed = string.Empty;
            backspaces = 0;
            nextName = focused = null;
        }
    }

    // Reads file:// URLs, done by the next frame; a picture becomes a texture named after its file,
    // and until then the texture is a blank one.
    public class WWW
    {
        readonly int frame = Time.frameCount;
        readonly Texture2D loaded;

        public WWW(string url)
        {
            string path = url.StartsWith("file://") ? url.Substring(7) : url;
            File.ReadAllBytes(path);
            loaded = new Texture2D { name = Path.GetFileName(path) };
        }

        public bool isDone { get { return Time.frameCount > frame; } }

        public Texture2D texture { get { return isDone ? loaded : new Texture2D(); } }
    }
}

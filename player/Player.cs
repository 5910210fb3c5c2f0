// The start: makes the scenes, runs the frames and takes the typed commands.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;

/// <summary>
/// Drives the game through Host one fixed frame at a time. Start must run before any instance
/// method is used, because Start resets the game's static state and loads the first scene.
/// </summary>
public class Player
{
    /// <summary>
    /// Each Frame advances the game by this many seconds. Wait turns seconds into a count of these,
    /// so one second runs 50 frames.
    /// </summary>
    public const float FrameTime = 0.02f;

    /// <summary>
    /// Holds the value of every writable static field in the game's assembly, as read on the first
    /// Start only. Later Starts write these values back, so each run begins from that same static
    /// state.
    /// </summary>
    static Dictionary<FieldInfo, object> firstStatics;

    // Starts the game as a new program would: the game's static state as it was at the first start,
    // a fresh engine, the prefs file, and the first scene.
    public static Player Start(string prefs, bool ios = false, bool trial = false, int? seed = null, string scene = "Logo")
    {
        // Constants and readonly fields are left out, so only fields the code can reassign are
        // captured and restored.
        IEnumerable<FieldInfo> statics = typeof(MapLevel).Assembly.GetTypes()
            .SelectMany(t => t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
            .Where(f => !f.IsLiteral && !f.IsInitOnly);
        // Filled only once. A second Start restores the state from before any run, not the state
        // at the end of the previous run.
        if (firstStatics == null)
        {
            firstStatics = statics.ToDictionary(f => f, f => f.GetValue(null));
        }
        foreach (KeyValuePair<FieldInfo, object> f in firstStatics)
        {
            f.Key.SetValue(null, f.Value);
        }
        // The flags below are set after the restore, so the snapshot cannot overwrite them. Scenes
        // are registered before the first scene is loaded by its name.
        Host.Reset(prefs);
        // With no seed the tick count is used, so runs differ. Passing a seed makes the random
        // draws repeat.
        UnityEngine.Random.seed = seed ?? Environment.TickCount;
        Scenes.IOS = ios;
        Nagscreen.IsNagscreen = trial;
        Scenes.Register();
        Host.LoadLevel(scene);
        return new Player();
    }

    public void Frame()
    {
        Host.Frame(FrameTime);
    }

    /// <summary>
    /// Rounds the time to whole frames, e.g. wait 1 runs 50 frames. Stops early once the game has
    /// quit, and runs nothing for zero or negative times.
    /// </summary>
    public void Wait(float seconds)
    {
        for (int i = Mathf.RoundToInt(seconds / FrameTime); i > 0 && !Host.Quitted; i--)
        {
            Frame();
        }
    }

    // Runs one command; returns what it prints.
    public string Do(string line)
    {
        // Empty entries are dropped, so runs of spaces act as one separator. w[0] is the command
        // word.
        string[] w = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (w.Length == 0)
        {
            return string.Empty;
        }
        // Everything after the command word, with inner spaces kept, so names and key names
        // containing spaces survive.
        string rest = line.Trim().Substring(w[0].Length).Trim();
        // A missing or malformed argument throws one of the exceptions caught below. The caller
        // then gets a "can't read" line instead of a crash.
        try
        {
            switch (w[0])
            {
                case "wait":
                    Wait(Number(w[1]));
                    break;
                case "click":
                    GameObject button = Find(rest);
                    if (button == null)
                    {
                        return "nothing called " + rest + " is on the screen";
                    }
                    // A held button is released first, so the click starts with the button up.
                    LetGo();
                    Host.Click(button);
                    Frame();
                    break;
                // press X Z moves over board tile (X, Z) and holds the button down. drag moves
                // with the button still held.
                case "press":
                    LetGo();
                    Host.MouseTo(Tile(w));
                    Host.MouseButton(true);
                    Frame();
                    break;
                case "drag":
                    Host.MouseTo(Tile(w));
                    Frame();
                    break;
                case "release":
                    // release X Z moves before letting go; a bare release lets go wherever the
                    // mouse is.
                    if (w.Length > 2)
                    {
                        Host.MouseTo(Tile(w));
                    }
                    Host.MouseButton(false);
                    Frame();
                    break;
                case "mouse":
                    // Takes raw screen coordinates, not a board tile.
                    Host.MouseTo(new Vector3(Number(w[1]), Number(w[2]), 0f));
                    Frame();
                    break;
                case "touch":
                    TouchPhase phase = (TouchPhase)Enum.Parse(typeof(TouchPhase), w[1], true);
                    string target = string.Join(" ", w.Skip(2));
                    // Exactly two words after the phase, the first a number, are read as a tile.
                    // Anything else is looked up as a name. An unknown name falls through to Tile,
                    // whose parse fails, so it reports "can't read".
                    GameObject touched = w.Length == 4 && float.TryParse(w[2], out _) ? null : Find(target);
                    Host.Touch(phase, touched != null ? Camera.main.WorldToScreenPoint(touched.transform.position) : Tile(w.Skip(1).ToArray()));
                    Frame();
                    break;
                case "key":
                    // The key name is matched ignoring case, e.g. "key escape" gives
                    // KeyCode.Escape.
                    Host.Key((KeyCode)Enum.Parse(typeof(KeyCode), rest, true));
                    Frame();
                    break;
                case "type":
                    Host.Type(rest);
                    Frame();
                    break;
                case "backspace":
                    Host.Backspace();
                    Frame();
                    break;
                case "show":
                    // Returns the report without running a frame.
                    return ScreenPrint.Show();
                case "quit":
                    Application.Quit();
                    if (!Host.Quitted)
                    {
                        Frame();
                    }
                    break;
                default:
                    return "unknown command " + w[0];
            }
        }
        catch (Exception e) when (e is IndexOutOfRangeException || e is FormatException || e is ArgumentException)
        {
            return "can't read: " + line;
        }
        return string.Empty;
    }

    static float Number(string s)
    {
        // Parses with the invariant culture, so "0.5" reads the same on any locale.
        return float.Parse(s, CultureInfo.InvariantCulture);
    }

    // The screen point over board tile (X, Z).
    static Vector3 Tile(string[] w)
    {
        // Reads X from w[1] and Z from w[2] and projects that point at height 0. w[0] is skipped,
        // so callers pass the whole word list.
        return Camera.main.WorldToScreenPoint(new Vector3(Number(w[1]), 0f, Number(w[2])));
    }

    // A held mouse button goes up before it goes down again.
    void LetGo()
    {
        if (Host.MouseHeld)
        {
            Host.MouseButton(false);
            Frame();
        }
    }

    // The newest object on the screen with that name.
    public static GameObject Find(string name)
    {
        // Also matches prefab copies by their plain name through the "(Clone)" suffix. Returns
        // null when nothing matches.
        return Host.Objects.LastOrDefault(go => go.name == name || go.name == name + "(Clone)");
    }
}

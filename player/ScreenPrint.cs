// Prints the screen as text: what a person would see and hear since the last print.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using UnityEngine;

/// <summary>
/// Each Show reads the live objects through Host and then empties Host's sound, music and address
/// lists, so each report only has what happened since the one before.
/// </summary>
public static class ScreenPrint
{
    public static string Show()
    {
        StringBuilder s = new StringBuilder();
        s.AppendLine("scene " + Application.loadedLevelName);
        s.AppendLine("screen " + Screen.width + "x" + Screen.height + (Screen.fullScreen ? " full screen" : " window")
            + Volume("music", "Music") + Volume("sound", "Sound"));
        // The curtain is reported only while any renderer under it is enabled.
        PanelCloseBack curtain = Host.Live<PanelCloseBack>().FirstOrDefault();
        if (curtain != null && curtain.GetComponentsInChildren<Renderer>().Any(r => r.enabled))
        {
            string clip = curtain.animation.Playing;
            // A null clip means nothing is playing, which is reported as closed.
            s.AppendLine("curtain " + (clip == null ? "closed" : clip == "open" ? "opening" : "closing"));
        }
        foreach (Panel panel in Host.Live<Panel>())
        {
            s.AppendLine("panel " + panel.name.Replace("(Clone)", "") + ": " + Buttons(panel.listButtoms));
        }
        // Buttons under no panel, found by walking up each button's parents.
        PanelButton[] loose = Host.Live<PanelButton>().Where(b => !InPanel(b.transform)).ToArray();
        if (loose.Length > 0)
        {
            s.AppendLine("buttons: " + Buttons(loose));
        }
        // Lists only objects whose names were put in Marks, and only while they are visible.
        Line(s, "shows", Host.Live<Renderer>().Where(r => Visible(r) && Scenes.Marks.Contains(r.name)).Select(r => r.name));
        Line(s, "picture", Host.Live<Renderer>().Where(r => r.enabled && r.material.mainTexture != null)
            .Select(r => r.material.mainTexture.name));
        Line(s, "text", Host.Live<TextMesh>().Select(t => t.name + " \"" + t.text + "\""));
        // An entry is kept only when its last character is a digit, so a number with no visible
        // digits is left out.
        Line(s, "numbers", Host.Live<My3DGuiNumber>().Cast<Component>().Concat(Host.Live<My3DGuiLineNumbers>())
            .Select(n => n.name.Replace("(Clone)", "") + " " + Digits(n.transform)).Where(n => char.IsDigit(n[n.Length - 1])));
        Line(s, "gui", Host.Gui);
        // Substring(6) removes the "hint: " prefix that Scenes.Help put before the text.
        Line(s, "help", Host.Live<HelpPanel>().Where(h => h.GetComponentsInChildren<Renderer>().Any(Visible))
            .Select(h => h.name.Substring(6)));
        Line(s, "marked tile", Host.Live<HelpElement>().Where(h => Visible(h.arrow.renderer))
            .Select(h => Mathf.RoundToInt(h.transform.position.x) + " " + Mathf.RoundToInt(h.transform.position.z)));
        if (Application.loadedLevelName == "SelectLevels" || Application.loadedLevelName == "Levels")
        {
            Board(s);
        }
        Line(s, "sounds", Host.Sounds);
        Line(s, "music started", Host.Music);
        Line(s, "opened", Host.Urls);
        // Cleared after printing, so sounds, music and addresses appear in one report only.
        Host.Sounds.Clear();
        Host.Music.Clear();
        Host.Urls.Clear();
        return s.ToString();
    }

    /// <summary>
    /// True if t or any of its ancestors has a Panel. Reaching a null parent above the root ends
    /// the search with false.
    /// </summary>
    static bool InPanel(Transform t)
    {
        return t != null && (t.GetComponent<Panel>() != null || InPanel(t.parent));
    }

    /// <summary>
    /// An empty list prints no line at all.
    /// </summary>
    static void Line(StringBuilder s, string title, IEnumerable<string> items)
    {
        string[] list = items.ToArray();
        if (list.Length > 0)
        {
            s.AppendLine(title + ": " + string.Join(", ", list));
        }
    }

    static string Volume(string title, string objectName)
    {
        // Looks for an object named Music or Sound that has an AudioSource. When none exists,
        // nothing is added to the screen line.
        GameObject go = Host.Objects.FirstOrDefault(o => o.name == objectName && o.audio != null);
        if (go == null)
        {
            return string.Empty;
        }
        AudioSource a = go.audio;
        // Two decimals, e.g. a volume of 0.5 prints as "0.50".
        return ", " + title + " " + a.volume.ToString("0.00") + (a.mute ? " muted" : "");
    }

    static bool Visible(Renderer r)
    {
        if (r == null || !r.enabled)
        {
            return false;
        }
        Material m = r.material;
        // A tint alpha of 0 counts as hidden. Materials without _TintColor count as visible
        // whenever their renderer is enabled.
        return !m.HasColor("_TintColor") || m.GetColor("_TintColor").a > 0f;
    }

    static string Buttons(IEnumerable<PanelButton> buttons)
    {
        return string.Join(", ", buttons.Where(b => b != null).Select(b =>
        {
            string text = b.name;
            PanelButtonScroll slider = b as PanelButtonScroll;
            if (slider != null)
            {
                Vector3 p = Camera.main.WorldToScreenPoint(b.transform.position);
                // Gives the scroll level and the knob's screen point, so a command can press at
                // that point and drag.
                text += " slider " + slider.GetScrollLevel.ToString("0.00") + " at " + Mathf.RoundToInt(p.x) + " " + Mathf.RoundToInt(p.y);
            }
            MeshFilter mesh = b.GetComponent<MeshFilter>();
            if (mesh != null && mesh.mesh != null)
            {
                text += " (" + mesh.mesh.name + ")";
            }
            if (b.renderer != null && !b.renderer.enabled)
            {
                text += " hidden";
            }
            return text + (b.blocked ? " [blocked]" : "");
        }));
    }

    // The digits shown under a 3D number, read left to right on the screen.
    static string Digits(Transform number)
    {
        // Only direct children count. A name of length 8 is one digit plus "(Clone)", and sorting
        // by screen x reads the digits left to right.
        return new string(number.Cast<Transform>()
            .Where(t => t.name.Length == 8 && char.IsDigit(t.name[0]) && t.name.EndsWith("(Clone)") && Visible(t.renderer))
            .OrderBy(t => Camera.main.WorldToScreenPoint(t.position).x)
            .Select(t => t.name[0]).ToArray());
    }

    static string Glyph(MoveTo to)
    {
        // Any direction other than the four, such as zero, prints "?".
        return to == MoveTo.up ? "^" : to == MoveTo.down ? "v" : to == MoveTo.left ? "<" : to == MoveTo.right ? ">" : "?";
    }

    // The board tile (x, z) the object stands on.
    public static (int, int) TileOf(Component c)
    {
        // Rounds to the nearest tile, e.g. a position with x 3.4 and z 6.6 gives (3, 7).
        return (Mathf.RoundToInt(c.transform.position.x), Mathf.RoundToInt(c.transform.position.z));
    }

    // The 10x10 board as the camera sees it: x runs from 10 on the left to 1 on the right, z from 1
    // at the top to 10 at the bottom, and "up" on the board is up on the screen.
    static void Board(StringBuilder s)
    {
        // Later Puts overwrite earlier ones on the same tile, so the order below decides what
        // shows: floor first, then holes, coins, decorations, teleports, barns, arrows, and
        // characters last.
        Dictionary<(int, int), string> cells = new Dictionary<(int, int), string>();
        void Put(Component c, string text)
        {
            cells[TileOf(c)] = text;
        }
        foreach (MapFloor f in Host.Live<MapFloor>())
        {
            Put(f, ". ");
        }
        foreach (GameObject hole in Host.Objects.Where(o => o.name == "hole(Clone)"))
        {
            Put(hole.transform, "()");
        }
        foreach (Coin c in Host.Live<Coin>())
        {
            Put(c, "$$");
        }
        foreach (Decoration d in Host.Live<Decoration>())
        {
            Put(d, "##");
        }
        foreach (Teleport t in Host.Live<Teleport>())
        {
            Put(t, "TT");
        }
        foreach (Barn b in Host.Live<Barn>())
        {
            Put(b, "BB");
        }
        foreach (ArrowTo4 a in Host.Live<ArrowTo4>())
        {
            Put(a, "<>");
        }
        foreach (ArrowRotate a in Host.Live<ArrowRotate>())
        {
            Put(a, "R" + Glyph(a.arrowTo));
        }
        foreach (ArrowTo1 a in Host.Live<ArrowTo1>())
        {
            // Fixed arrows take their direction from the y rotation: 0 up, 90 right, 180 down, 270
            // left. Any other angle prints "?".
            int r = Mathf.RoundToInt(a.transform.eulerAngles.y);
            Put(a, "F" + Glyph(r == 0 ? MoveTo.up : r == 90 ? MoveTo.right : r == 180 ? MoveTo.down : r == 270 ? MoveTo.left : MoveTo.zero));
        }
        foreach (ArrowPlayer a in Host.Live<ArrowPlayer>())
        {
            Put(a, "A" + Glyph(a.ArrowTo));
        }
        foreach (Character c in Host.Live<Character>())
        {
            // Characters with no enabled renderer are left off the board.
            if (c.GetComponentsInChildren<Renderer>().Any(r => r.enabled))
            {
                Put(c, (c is CharacterSheep ? "S" : "W") + Glyph(c.Direction));
            }
        }
        HashSet<(int, int)> across = new HashSet<(int, int)>();
        HashSet<(int, int)> along = new HashSet<(int, int)>();
        // A fence turned 90 about y is drawn as a bar between columns; any other turn is drawn as
        // a dash line between rows.
        foreach (MapFence f in Host.Live<MapFence>())
        {
            (Mathf.RoundToInt(f.transform.eulerAngles.y) == 90 ? along : across).Add(TileOf(f));
        }
        s.AppendLine("board (x from 10 on the left to 1 on the right, z from 1 at the top):");
        // Columns 10 down to 1, each padded to two characters plus a space.
        s.AppendLine("     " + string.Concat(Enumerable.Range(1, 10).Reverse().Select(x => x.ToString().PadLeft(2) + " ")));
        // 29 dashes: ten 2-character cells and nine 1-character gaps.
        s.AppendLine("    +" + new string('-', 29) + "+");
        for (int z = 1; z <= 10; z++)
        {
            if (z > 1)
            {
                // A fence across the column, between row z - 1 and row z.
                s.AppendLine("    |" + string.Concat(Enumerable.Range(1, 10).Reverse()
                    .Select(x => (across.Contains((x, z)) ? "--" : "  ") + (x > 1 ? " " : ""))) + "|");
            }
            StringBuilder row = new StringBuilder(z.ToString().PadLeft(3) + " |");
            for (int x = 10; x >= 1; x--)
            {
                string cell;
                // An empty tile prints as two spaces.
                row.Append(cells.TryGetValue((x, z), out cell) ? cell : "  ");
                // A fence along the row, between column x and column x - 1 on its right.
                row.Append(x > 1 && !along.Contains((x, z)) ? " " : "|");
            }
            s.AppendLine(row.ToString());
        }
        s.AppendLine("    +" + new string('-', 29) + "+");
        Line(s, "arrows left", Host.Live<ControllerArrows>().Select(a => Digits(a.my3DGuiNumberArrow.transform)));
        // Printed only when the time shows exactly three digits, e.g. "130" becomes "1:30".
        Line(s, "time left", Host.Live<ControllerTime>().Select(t => Digits(t.transform)).Where(d => d.Length == 3)
            .Select(d => d[0] + ":" + d.Substring(1)));
    }
}

// Starts the game through the player for a test, each time with new prefs unless given, and runs
// typed commands.
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public static class Play
{
    public static string NewPrefs()
    {
        return Path.GetTempFileName();
    }

    public static Player Start(string scene = "Logo", string prefs = null, bool ios = false, bool trial = false)
    {
        return Player.Start(prefs ?? NewPrefs(), ios, trial, 1, scene);
    }

    // Level n (from 0) as Play in level select loads it.
    public static Player Level(int level, string prefs = null, bool ios = false)
    {
        Player p = Start("Levels", prefs, ios);
        SceneSelectLevel.Level = level;
        p.Frame();
        return p;
    }

    public static void Run(this Player p, string commands)
    {
        foreach (string line in commands.Split('\n'))
        {
            Assert.Equal(string.Empty, p.Do(line));
        }
    }

    public static T One<T>() where T : Component
    {
        return Host.Live<T>().FirstOrDefault();
    }

    public static GameObject Named(string name)
    {
        return Player.Find(name);
    }

    public static bool Blocked(string button)
    {
        return Named(button).GetComponent<PanelButton>().blocked;
    }
}

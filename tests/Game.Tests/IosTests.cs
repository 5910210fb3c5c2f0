// The iOS build: mobile logos, the iOS menu and its mute toggles, touch on the board and on buttons.
using System.Linq;
using UnityEngine;
using Xunit;

public class IosTests
{
    /// <summary>
    /// A tap is a touch that begins and ends on the same target within one script, one command per
    /// line.
    /// </summary>
    static void Tap(Player p, string target)
    {
        p.Run("touch began " + target + "\ntouch ended " + target);
    }

    [Fact]
    public void TouchPlaysTheIosBuildFromLogoToArrowsAndMuteToggles()
    {
        string prefs = Play.NewPrefs();
        Player p = Play.Start(prefs: prefs, ios: true);
        p.Wait(1f);
        // One second in, the mobile logo shows its first picture, and by 4.5 s the menu has
        // loaded.
        Assert.Equal("logo1", Play.One<SceneLogoMobile>().renderer.material.mainTexture.name);
        p.Wait(3.5f);
        Assert.Equal("Menu", Application.loadedLevelName);

        Tap(p, "options");
        p.Run("wait 2");
        Assert.False(Play.Blocked("musicToggle"));
        Tap(p, "musicToggle");
        Tap(p, "soundToggle");
        Assert.True(Play.Named("Music").audio.mute && Play.Named("Sound").audio.mute);
        Assert.Equal("music off", Play.Named("musicToggle").GetComponent<MeshFilter>().mesh.name);
        Assert.True(Profile.Settings.MusicMute && Profile.Settings.SoundMute);

        p.Run("wait 0.5");
        Tap(p, "play");
        p.Run("wait 1");
        Tap(p, "play");
        // Touching (8, 2) and sliding to (8, 3) lays an arrow on (8, 2) pointing down. The next
        // tap on that tile takes the arrow away again.
        p.Run("wait 1\ntouch began 8 2\ntouch moved 8 3\ntouch ended 8 3");
        Assert.Equal(MoveTo.down, ((ArrowPlayer)MapData.instance.Data(8, 2)).ArrowTo);
        p.Run("touch began 8 2\ntouch ended 8 2\nwait 0.1");
        Assert.Empty(Host.Live<ArrowPlayer>());

        Tap(p, "pause");
        p.Run("wait 0.5");
        Assert.NotNull(Play.One<PanelLevelMenu_iOS>());
        // In the iOS pause menu the mute toggles stay blocked until settings is tapped. The sound
        // toggle then still shows the mute that was set in the options.
        Assert.True(Play.Blocked("soundToggle"));
        Tap(p, "settings");
        Assert.False(Play.Blocked("soundToggle"));
        Assert.Contains("soundToggle (sound off)", p.Do("show"));
    }

    [Fact]
    public void ATouchOnAButtonPressesItWithoutLayingAnArrow()
    {
        Player p = Play.Level(0, ios: true);
        p.Run("wait 0.5\ntouch began pause");
        // A touch that begins on a button does not start a pick, so the pause panel opens and all
        // five arrows are still left.
        Assert.False(ControllerInput.Pick);
        p.Run("wait 0.1");
        Assert.NotNull(Play.One<PanelLevelMenu_iOS>());
        Assert.Empty(Host.Live<ArrowPlayer>());
        Assert.Contains("arrows left: 5", p.Do("show"));
    }
}

// Start-up, logo, main menu and its panels, the trial nagscreen, loading, menu sound and saved
// progress, played through the player.
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class MenuTests
{
    /// <summary>
    /// Gives the screen pixel position of the named object's centre, as seen by the main camera.
    /// </summary>
    static Vector3 OnScreen(string name)
    {
        return Camera.main.WorldToScreenPoint(Play.Named(name).transform.position);
    }

    [Fact]
    public void StartUpFallsBackTo800x600AndPlacesTheElasticButton()
    {
        string prefs = Play.NewPrefs();
        Play.Start("Menu", prefs);
        Profile.Settings.ResolutionWidth = 1366;
        Profile.Settings.ResolutionHeight = 768;
        Profile.Settings.FullScreen = false;
        Play.Start(prefs: prefs).Wait(0.1f);
        Assert.Equal(new[] { 800, 600 }, new[] { Screen.width, Screen.height });
        Assert.False(Screen.fullScreen);
        // The saved 1366x768 falls back to 800x600 and stays windowed. The field of view is lerped
        // by aspect from 13.6 at 5:4 to 9.6 at 16:9; for 4:3, t = 0.0833 / 0.5278 ≈ 0.158, which
        // gives about 12.97.
        Assert.Equal(Mathf.Lerp(13.6f, 9.6f, (4f / 3f - 1.25f) / (1.777778f - 1.25f)), Camera.main.fov, 3);

        Play.Start("Menu", prefs).Wait(0.1f);
        Assert.Equal(800, Screen.width);
        // The banner sits at x = 800 / 1.2 ≈ 666.7 and y = 600 / 8 = 75, to within a pixel.
        Assert.InRange(OnScreen("banner").x, 800 / 1.2f - 1f, 800 / 1.2f + 1f);
        Assert.InRange(OnScreen("banner").y, 600 / 8f - 1f, 600 / 8f + 1f);
    }

    [Fact]
    public void LogoShowsForItsPauseThenTheMenuComes()
    {
        Player p = Play.Start();
        p.Wait(3f);
        // The logo is still up at 3 s, and the menu has loaded by 4.5 s.
        Assert.Contains("picture: logo1.jpg", p.Do("show"));
        p.Wait(1.5f);
        Assert.Equal("Menu", Application.loadedLevelName);
    }

    [Fact]
    public void AnyKeyEndsTheLogoAndNoLogoGoesStraightToTheMenu()
    {
        Player p = Play.Start();
        p.Wait(1f);
        p.Run("key space\nwait 0.6");
        Assert.Equal("Menu", Application.loadedLevelName);

        string data = Application.dataPath;
        try
        {
            // An empty temporary data folder holds no logo picture, so start-up goes to the menu
            // within 0.04 s. The static dataPath is put back in finally.
            Application.dataPath = Directory.CreateTempSubdirectory().FullName;
            p = Play.Start();
            p.Wait(0.04f);
            Assert.Equal("Menu", Application.loadedLevelName);
        }
        finally
        {
            Application.dataPath = data;
        }
    }

    [Fact]
    public void MenuShowsTheProfileAndEscapeOpensTheExitPanelThatNoCloses()
    {
        Player p = Play.Start("Menu");
        // Escape opens the exit panel and blocks the profile button behind it. No closes the panel
        // without quitting, while exit followed by yes quits.
        p.Run("wait 1\nkey escape");
        Assert.NotNull(Play.One<PanelExitGame>());
        Assert.True(Play.Blocked("profile"));
        Assert.Contains("profile name \"Player\"", p.Do("show"));
        p.Run("wait 0.5\nclick no\nwait 3");
        Assert.Null(Play.One<PanelExitGame>());
        Assert.False(Play.Blocked("profile"));
        Assert.False(Host.Quitted);
        p.Run("click exit\nclick yes");
        Assert.True(Host.Quitted);
    }

    [Fact]
    public void OptionsStepThroughResolutionsAndApplyThemWithOk()
    {
        string prefs = Play.NewPrefs();
        Player p = Play.Start("Menu", prefs);
        p.Run("wait 0.5\nclick options");
        // Twenty steps each way stop at the ends of the list, 640x480 and 1920x1200. One step back
        // gives 1920x1080, which window and ok apply and save, and at 16:9 the field of view is
        // 9.6.
        for (int i = 0; i < 20; i++)
        {
            p.Run("click resolutionBack");
        }
        Assert.Equal("640x480", Play.One<PanelOptions>().resolutionText.text);
        for (int i = 0; i < 20; i++)
        {
            p.Run("click resolutionNext");
        }
        Assert.Equal("1920x1200", Play.One<PanelOptions>().resolutionText.text);
        p.Run("click resolutionBack\nclick window\nclick ok\nwait 1");
        Assert.Equal(new[] { 1920, 1080 }, new[] { Screen.width, Screen.height });
        Assert.False(Screen.fullScreen);
        Assert.InRange(OnScreen("banner").x, 1920 / 1.2f - 1f, 1920 / 1.2f + 1f);
        Assert.Equal(9.6f, Camera.main.fov, 3);
        Assert.False(Play.Blocked("options"));
        Play.Start("Menu", prefs);
        Assert.Equal(1080, Profile.Settings.ResolutionHeight);
        Assert.False(Profile.Settings.FullScreen);
    }

    [Fact]
    public void SlidersChangeTheVolumeAtOnceAndBackRestoresIt()
    {
        string prefs = Play.NewPrefs();
        Player p = Play.Start("Menu", prefs);
        p.Run("wait 1.5\nclick options\nwait 2\nclick music");
        Vector3 track = Camera.main.WorldToScreenPoint(Play.Named("musicTrack").transform.position);
        // Dragging the music slider to the track's screen point sets the volume to 0 at once. Back
        // discards the change and restores 1.
        p.Run("mouse " + (int)track.x + " " + (int)track.y + "\nwait 1\nrelease");
        Assert.Equal(0f, Play.Named("Music").audio.volume, 2);
        p.Run("click back\nwait 0.1");
        Assert.Equal(1f, Play.Named("Music").audio.volume, 2);

        // The sound slider dragged to the corner and kept with ok is saved as 0. Music stays at 1
        // because its change was discarded.
        p.Run("wait 1\nclick options\nwait 2\nclick sound\nmouse 0 0\nwait 1\nrelease\nclick ok");
        Assert.Equal(0f, Play.Named("Sound").audio.volume, 2);
        Assert.Equal(0f, Profile.Settings.VolumeSound);
        Assert.Equal(1f, Profile.Settings.VolumeMusic);
    }

    [Fact]
    public void ProfilesAreTypedSelectedRenamedAndDeleted()
    {
        Player p = Play.Start("Menu");
        p.Run("wait 0.5\nclick profile\nclick slot3\ntype Bartholomew\nclick exit");
        // Names are cut to nine characters, so Bartholomew becomes Bartholom in slot 3, which is
        // profile index 2 and becomes active.
        Assert.Equal("Bartholom", Profile.Name);
        Assert.Equal(2, Profile.ActiveProfile);
        Assert.Contains("profile name \"Bartholom\"", p.Do("show"));

        p.Run("wait 3\nclick profile\nclick slot4\nclick exit");
        // Opening slot 4 and leaving without typing creates no profile, and index 2 stays active.
        Assert.False(Profile.PlayerIs(3));
        Assert.Equal(2, Profile.ActiveProfile);

        p.Run("wait 3\nclick profile\nclick slot1\nbackspace\ntype x\nclick exit");
        // Backspace on Player followed by x gives Playex, and slot 1 becomes active.
        Assert.Equal("Playex", Profile.GetName(0));
        Assert.Equal(0, Profile.ActiveProfile);

        p.Run("wait 3\nclick profile\nclick delete3\nclick yes");
        // Deleting slot 3 keeps the profile panel open. The delete button of slot 1, the active
        // profile, is blocked.
        Assert.False(Profile.PlayerIs(2));
        Assert.NotNull(Play.One<PanelProfile>());
        Assert.True(Play.Blocked("delete1"));
    }

    [Fact]
    public void RecordsRankProfilesByTotalScore()
    {
        Player p = Play.Start("Menu");
        p.Frame();
        // Each score goes to the profile active at the time, and CreatePlayer makes the new
        // profile active. So Player gets 300, Ann 900 and Bob 500, and they are listed highest
        // first.
        Profile.ScoresAmountPlayer = 300;
        Profile.CreatePlayer("Ann", 1);
        Profile.ScoresAmountPlayer = 900;
        Profile.CreatePlayer("Bob", 4);
        Profile.ScoresAmountPlayer = 500;
        p.Run("click records\nwait 0.1");
        Assert.Contains("gui: Ann, 900, Bob, 500, Player, 300", p.Do("show"));
        p.Run("click back");
        Assert.False(Play.Blocked("records"));
    }

    [Fact]
    public void BannerButtonsOpenTheirAddresses()
    {
        Player p = Play.Start("Menu");
        p.Run("wait 0.5\nclick banner\nclick studio\nclick youtube\nclick twitter\nclick banner\nclick back");
        // Four distinct addresses are recorded, the first of them on the studio's site.
        Assert.Equal(4, Host.Urls.Distinct().Count());
        Assert.StartsWith("http://www.studio.example", Host.Urls[0]);
        Assert.False(Play.Blocked("banner"));
    }

    [Fact]
    public void TrialCancelsTheFirstQuitForTheNagscreenWhoseBuyOpensTheStore()
    {
        Player p = Play.Start("Menu", trial: true);
        // In a trial the first quit is cancelled and the nagscreen opens. Its buy button opens the
        // store and quits, and its back button quits too; outside a trial, quit ends the game at
        // once.
        p.Run("wait 0.5\nquit");
        Assert.False(Host.Quitted);
        Assert.Equal("Nagscreen", Application.loadedLevelName);
        p.Run("wait 0.5\nclick buy");
        Assert.Equal("http://www.studio.example/", Host.Urls.Single());
        Assert.True(Host.Quitted);

        p = Play.Start("Menu", trial: true);
        p.Run("wait 0.5\nquit\nwait 0.5\nclick back");
        Assert.True(Host.Quitted);

        p = Play.Start("Menu");
        p.Run("quit");
        Assert.True(Host.Quitted);
    }

    [Fact]
    public void LoadingLoadsTheLevelItIsGiven()
    {
        Player p = Play.Start("Menu");
        p.Frame();
        // Setting Loading.Level moves to the Loading scene on the next frame, and to the named
        // scene on the frame after that.
        Loading.Level = "SelectLevels";
        p.Frame();
        Assert.Equal("Loading", Application.loadedLevelName);
        p.Frame();
        Assert.Equal("SelectLevels", Application.loadedLevelName);
    }

    [Fact]
    public void MenuMusicAndSoundFollowTheSettingsAndAnEffectWaitsATenth()
    {
        string prefs = Play.NewPrefs();
        Play.Start("Menu", prefs).Frame();
        Profile.Settings.VolumeMusic = 0.5f;
        Profile.Settings.MusicMute = true;
        Player p = Play.Start("Menu", prefs);
        p.Wait(2f);
        AudioSource music = Play.Named("Music").audio;
        Assert.Equal("MenuMusic", music.clip.name);
        Assert.Equal(0.5f, music.volume, 2);
        // The music level and mute are written to the prefs before the restart and read back into
        // the Music source.
        Assert.True(music.mute);

        Sound.Play(ControllerAudio.thisLink.clipCoin);
        Sound.Play(ControllerAudio.thisLink.clipCoin);
        p.Wait(0.06f);
        Sound.Play(ControllerAudio.thisLink.clipCoin);
        p.Wait(0.06f);
        Sound.Play(ControllerAudio.thisLink.clipCoin);
        // Plays of the same clip within a tenth of a second are dropped. Plays at 0, 0, 0.06 and
        // about 0.12 s give two sounds, at 0 and 0.12 s.
        Assert.Equal(2, Host.Sounds.Count(s => s == "clipCoin"));
    }

    [Fact]
    public void SettingsAndProfilesSurviveARestart()
    {
        string prefs = Play.NewPrefs();
        Player p = Play.Start("Menu", prefs);
        p.Run("wait 0.5\nclick profile\nclick slot2\ntype Zed\nclick exit");
        Profile.SetStar(0, 3);
        Profile.SetScoresInLevel(1, 640);
        p.Run("quit");
        p = Play.Start("Menu", prefs);
        p.Frame();
        // After quitting and starting again on the same prefs, the active profile Zed in slot 2 is
        // read back, along with level 0's star and level 1's score.
        Assert.Equal("Zed", Profile.Name);
        Assert.Equal("Player", Profile.GetName(0));
        Assert.Equal(3, Profile.GetStarInLevel(0));
        Assert.Equal(640, Profile.GetScoresLevel(1));
        Assert.Equal("Zed", Play.One<MenuPC>().profileText.text);
    }
}

// Level select, the levels and their panels, help, timer, music and the final scene, played
// through the player. Levels are counted from 0 as the game counts them.
using System.Linq;
using UnityEngine;
using Xunit;

public class LevelTests
{
    static CharacterSheep Sheep()
    {
        return Play.One<CharacterSheep>();
    }

    // Runs frames until the condition holds, for at most the given seconds.
    static void Until(Player p, System.Func<bool> done, float seconds)
    {
        // The budget is seconds divided by Player.FrameTime frames. The condition is tested before
        // each frame, so no frame runs if it already holds, and the assertion names the seconds
        // once the budget is spent.
        for (int i = 0; !done(); i++)
        {
            Assert.True(i < seconds / Player.FrameTime, "not in " + seconds + " s");
            p.Frame();
        }
    }

    // Lays an arrow on (x, z) and drags it one tile the given way.
    static void Arrow(Player p, int x, int z, int dx, int dz)
    {
        // For example, Arrow(p, 8, 2, 0, 1) runs press 8 2, drag 8 3 and release 8 3. That leaves
        // an arrow on (8, 2) pointing down, since a +z drag maps to down.
        p.Run("press " + x + " " + z + "\ndrag " + (x + dx) + " " + (z + dz) + "\nrelease " + (x + dx) + " " + (z + dz));
    }

    [Fact]
    public void LevelSelectStartsAtTheLastOpenLevelAndStaysInBounds()
    {
        string prefs = Play.NewPrefs();
        // This first start only opens the fresh prefs, so the Profile calls below are stored in
        // them. The next start reads them back.
        Play.Start("SelectLevels", prefs);
        Profile.SetLevelOpen(1);
        Profile.SetLevelOpen(2);
        Profile.SetStar(2, 2);
        Player p = Play.Start("SelectLevels", prefs);
        p.Frame();
        // With levels 1 and 2 open, selection starts on level 2, which is shown counted from 1 as
        // level 003 with its two stars.
        Assert.Equal(2, SceneSelectLevel.Level);
        string screen = p.Do("show");
        Assert.Contains("numbers: level 003", screen);
        Assert.Contains("shows: 2 stars", screen);
        Assert.Contains("S<", screen);

        // Level 3 is the last level and is still locked, so play, next and next10 are all blocked
        // and the lock is shown.
        p.Run("click next");
        Assert.True(Play.Blocked("play"));
        Assert.True(Play.Blocked("next") && Play.Blocked("next10"));
        Assert.Contains("shows: lock background, lock", p.Do("show"));
        // Jumps of ten clamp at the ends: previous10 from 3 stops at 0, and next10 from 0 stops at
        // 3.
        p.Run("click previous10");
        Assert.Equal(0, SceneSelectLevel.Level);
        Assert.True(Play.Blocked("previous") && Play.Blocked("previous10"));
        p.Run("click next10");
        Assert.Equal(3, SceneSelectLevel.Level);
        // Stepping back to 2 and pressing play builds level 2, and its wolf shows that the right
        // map was loaded.
        p.Run("click previous\nclick play\nwait 1");
        Assert.Equal("Levels", Application.loadedLevelName);
        Assert.Equal(2, SceneSelectLevel.Level);
        Assert.NotNull(Play.One<CharacterEnemy>());

        p = Play.Start("SelectLevels", prefs);
        p.Run("wait 0.5\nclick back\nwait 1");
        Assert.Equal("Menu", Application.loadedLevelName);

        // Renaming the active profile to the cheat code means level 3 is no longer locked.
        Profile.NameRename(Profile.ActiveProfile, Profile.CHEATCODE);
        p = Play.Start("SelectLevels", prefs);
        p.Run("wait 0.1\nclick next");
        Assert.False(Play.Blocked("play"));
        Assert.DoesNotContain("shows: lock", p.Do("show"));
    }

    [Fact]
    public void LevelLoadPlacesTheUnitsFloorAndCoinsAndShowsTheLevelNumber()
    {
        Player p = Play.Level(2);
        // Level 2 has the sheep on (2, 5) facing left, the wolf on (9, 5) facing right and the
        // barn on (7, 7). There are 98 floor tiles, with gaps at (7, 8) and (4, 8).
        Assert.Equal((2, 5), ScreenPrint.TileOf(Sheep()));
        Assert.Equal(MoveTo.left, Sheep().Direction);
        Assert.Equal((9, 5), ScreenPrint.TileOf(Play.One<CharacterEnemy>()));
        Assert.Equal(MoveTo.right, Play.One<CharacterEnemy>().Direction);
        Assert.Equal((7, 7), ScreenPrint.TileOf(Play.One<Barn>()));
        Assert.Equal(98, Host.Live<MapFloor>().Count());
        Assert.False(MapFloor.FloorIs(7, 8) || MapFloor.FloorIs(4, 8));
        Coin[] coins = Host.Live<Coin>().ToArray();
        // Coins are checked by rule rather than by tile: three coins on distinct tiles, none of
        // them on a unit, the barn or a gap.
        Assert.Equal(3, coins.Select(ScreenPrint.TileOf).Distinct().Count());
        Assert.DoesNotContain(coins, c => new[] { (2, 5), (9, 5), (7, 7), (7, 8), (4, 8) }.Contains(ScreenPrint.TileOf(c)));
        Assert.True(MapFence.FenceIs(10, 3, MoveTo.left) && MapFence.FenceIs(4, 1, MoveTo.up));
        Assert.Contains("shows: backdrop 1", p.Do("show"));
        p.Wait(0.25f);
        Assert.InRange(Play.One<PointToHome>().arrow.localPosition.y, 0.4f, 0.6f);

        p = Play.Level(3);
        // Level 3 is shown counted from 1 as 004; the number is up at 3 s and gone by 7 s.
        p.Wait(3f);
        Assert.Contains("level number 004", p.Do("show"));
        p.Wait(4f);
        Assert.DoesNotContain("level number", p.Do("show"));
    }

    [Fact]
    public void ArrowsAreLaidUpToFiveRemovedByAClickAndTurnedByADrag()
    {
        Player p = Play.Level(0);
        p.Wait(0.5f);
        // Six clicks down column 3 lay only five arrows. The sixth click plays clipArrowEnd, and
        // the counter at 0 changes its scale within 0.3 s.
        for (int z = 4; z <= 9; z++)
        {
            p.Run("press 3 " + z + "\nrelease 3 " + z);
        }
        Assert.Equal(5, Host.Live<ArrowPlayer>().Count());
        Assert.Contains("clipArrowEnd", Host.Sounds);
        Assert.Contains("arrows left: 0", p.Do("show"));
        Vector3 size = Play.Named("arrows left").transform.localScale;
        p.Wait(0.3f);
        Assert.NotEqual(size, Play.Named("arrows left").transform.localScale);

        // A click on a laid arrow with no drag removes it and gives it back, leaving 4 laid and 1
        // left.
        p.Run("press 3 4\nrelease 3 4\nwait 0.1");
        Assert.Equal(4, Host.Live<ArrowPlayer>().Count());
        Assert.Contains("arrows left: 1", p.Do("show"));
        // A press on a laid arrow followed by a drag turns it instead of removing it.
        p.Run("press 3 5\ndrag 3 6\nrelease 3 6");
        Assert.Equal(MoveTo.down, ((ArrowPlayer)MapData.instance.Data(3, 5)).ArrowTo);
    }

    [Theory]
    [InlineData(1, 0, MoveTo.left)]
    [InlineData(-1, 0, MoveTo.right)]
    [InlineData(0, -1, MoveTo.up)]
    [InlineData(0, 1, MoveTo.down)]
    public void DraggingAnArrowPointsItTheWayOfTheDrag(int dx, int dz, MoveTo to)
    {
        // The first click lays the arrow and the Arrow call turns it. A +x drag points it left, −x
        // right, −z up and +z down.
        Player p = Play.Level(0);
        p.Run("press 5 5\nrelease 5 5");
        Arrow(p, 5, 5, dx, dz);
        Assert.Equal(to, ((ArrowPlayer)MapData.instance.Data(5, 5)).ArrowTo);
    }

    [Fact]
    public void SheepWalkTileByTileAndTurnAtTheBoardEdge()
    {
        Player p = Play.Level(0);
        p.Wait(1.2f);
        // The sheep is on (4, 2) at 1.2 s. Over the next 3.4 s it walks six tiles to (10, 2),
        // where it has turned up, and a second later it has turned right on row 1.
        Assert.Equal((4, 2), ScreenPrint.TileOf(Sheep()));
        p.Wait(3.4f);
        Assert.Equal((10, 2), ScreenPrint.TileOf(Sheep()));
        Assert.Equal(MoveTo.up, Sheep().Direction);
        p.Wait(1f);
        Assert.Equal(MoveTo.right, Sheep().Direction);
        Assert.Equal(1, ScreenPrint.TileOf(Sheep()).Item2);
    }

    [Fact]
    public void SheepObeyFixedArrowsAndKeepTheirDistance()
    {
        Player p = Play.Level(1);
        float closest = 9f, farthest = 0f;
        for (int i = 0; i < 180; i++)
        {
            p.Frame();
            CharacterSheep[] sheep = Host.Live<CharacterSheep>().ToArray();
            // The gap is sampled only while both sheep face the same way, so turns are left out.
            // The trailing sheep must never come within a tile, and at some frame it must fall
            // more than a tile behind.
            if (sheep[0].Direction == sheep[1].Direction)
            {
                float gap = Vector3.Distance(sheep[0].transform.position, sheep[1].transform.position);
                closest = System.Math.Min(closest, gap);
                farthest = System.Math.Max(farthest, gap);
            }
        }
        Assert.Equal((6, 7), ScreenPrint.TileOf(Sheep()));
        Assert.Equal(MoveTo.down, Sheep().Direction);
        Assert.True(closest > 0.99f && farthest > 1.01f, "the sheep behind kept " + closest + " to " + farthest);
    }

    [Fact]
    public void ReversingArrowsTurnSheepBackAndDecorationsTurnThemAside()
    {
        Player p = Play.Level(3);
        // By 2.2 s the sheep from (10, 5) faces left on (8, 5). By 5 s it has turned right on row
        // 4.
        CharacterSheep sheep = Host.Live<CharacterSheep>().Single(s => ScreenPrint.TileOf(s) == (10, 5));
        p.Wait(2.2f);
        Assert.Equal(MoveTo.left, sheep.Direction);
        Assert.Equal((8, 5), ScreenPrint.TileOf(sheep));
        p.Wait(2.8f);
        Assert.Equal(MoveTo.right, sheep.Direction);
        Assert.Equal(4, ScreenPrint.TileOf(sheep).Item2);
    }

    [Fact]
    public void RotatingArrowsTurnAQuarterEveryThreeSeconds()
    {
        Player p = Play.Level(3);
        ArrowRotate arrow = Play.One<ArrowRotate>();
        p.Wait(2.9f);
        // The arrow points up at 2.9 s and right at 3.1 s, which puts the quarter turn at 3 s.
        // Nine seconds later three more turns have brought it back up.
        Assert.Equal(MoveTo.up, arrow.arrowTo);
        p.Wait(0.2f);
        Assert.Equal(MoveTo.right, arrow.arrowTo);
        p.Wait(9f);
        Assert.Equal(MoveTo.up, arrow.arrowTo);
    }

    [Fact]
    public void SheepPickUpTheCoinsOnTheirWay()
    {
        Player p = Play.Level(0);
        Coin coin = Play.One<Coin>();
        // The coin is moved onto (4, 2), which the sheep reaches by about 1.2 s, so by 1.5 s the
        // coin has been taken.
        coin.transform.position = new Vector3(4, 0.3f, 2);
        p.Wait(1.5f);
        // The check uses == because a destroyed Unity object compares equal to null even though
        // its reference is not null.
        Assert.True(coin == null);
        Assert.Equal(1, GlobalBase.instance.CoinsAmountTake);
        Assert.Contains("clipCoin", Host.Sounds);
    }

    [Fact]
    public void ASheepInTheBarnFinishesAndTheLevelCompletedPanelFollows()
    {
        Player p = Play.Level(0);
        Arrow(p, 8, 2, 0, 1);
        // With the arrow on (8, 2) turned down, the sheep is in the barn by 7.3 s. The completed
        // panel follows only about a second later.
        p.Wait(7.3f);
        Assert.Null(Sheep());
        Assert.Equal(1, GlobalBase.instance.SheepCountFinish);
        Assert.Null(Play.One<PanelLevelCompleted_PC>());
        p.Wait(1f);
        Assert.NotNull(Play.One<PanelLevelCompleted_PC>());
    }

    [Fact]
    public void ASheepFallsIntoAHoleAndLosingTheLastSheepEndsTheLevel()
    {
        Player p = Play.Level(2);
        Arrow(p, 4, 5, 0, 1);
        CharacterSheep sheep = Sheep();
        // A Rigidbody appears on the sheep when it starts to fall, here through the gap at (4, 8).
        // Between 0.4 and 0.6 s later the sheep is destroyed, and losing the only sheep opens the
        // sheeps-over panel.
        Until(p, () => sheep.GetComponent<Rigidbody>() != null, 4f);
        Assert.Equal((4, 8), ScreenPrint.TileOf(sheep));
        p.Wait(0.4f);
        Assert.True(sheep != null && sheep.transform.position.y < 0f);
        p.Wait(0.2f);
        Assert.True(sheep == null);
        Assert.Equal(1, GlobalBase.instance.SheepCountRemove);
        p.Wait(1f);
        Assert.NotNull(Play.One<PanelSheepsOver>());
    }

    [Fact]
    public void AWolfKnocksASheepAwayAndAFallenWolfCountsAsRemoved()
    {
        Player p = Play.Level(2);
        CharacterSheep sheep = Sheep();
        // Without arrows the wolf hits the sheep between x 5 and 6, which gives it a Rigidbody and
        // plays the attack sound. The sheep is destroyed 1.4 to 1.6 s later.
        Until(p, () => sheep.GetComponent<Rigidbody>() != null, 4f);
        Assert.True(sheep.transform.position.x > 5f && sheep.transform.position.x < 6f);
        Assert.Contains("clipEnemyAttack", Host.Sounds);
        p.Wait(1.4f);
        Assert.True(sheep != null);
        p.Wait(0.2f);
        Assert.True(sheep == null);
        Assert.Equal(1, GlobalBase.instance.SheepCountRemove);

        p = Play.Level(2);
        // With the arrow on (7, 5) turned down, the wolf is gone within 3.5 s and is counted as
        // removed.
        Arrow(p, 7, 5, 0, 1);
        p.Wait(3.5f);
        Assert.Null(Play.One<CharacterEnemy>());
        Assert.Equal(1, GlobalBase.instance.EnemyCountRemove);
    }

    [Fact]
    public void TeleportsHideASheepHalfASecondAndLetItOutOfThePartner()
    {
        Player p = Play.Level(3);
        CharacterSheep sheep = Host.Live<CharacterSheep>().Single(s => ScreenPrint.TileOf(s) == (2, 2));
        // Immortality marks the sheep entering the teleport on (5, 2), with all its renderers off.
        // It stays there just under half a second, comes out of (5, 8), and 0.6 s later is on (6,
        // 8) walking left.
        Until(p, () => sheep.Immortality, 3f);
        Assert.Equal((5, 2), ScreenPrint.TileOf(sheep));
        Assert.DoesNotContain(sheep.GetComponentsInChildren<Renderer>(), r => r.enabled);
        p.Wait(0.45f);
        Assert.Equal((5, 2), ScreenPrint.TileOf(sheep));
        p.Wait(0.1f);
        Assert.Equal((5, 8), ScreenPrint.TileOf(sheep));
        p.Wait(0.6f);
        Assert.Equal((6, 8), ScreenPrint.TileOf(sheep));
        Assert.Equal(MoveTo.left, sheep.Direction);
    }

    [Fact]
    public void TheTimerBeepsAtTheEndOpensTimeOverAndARestartResetsIt()
    {
        Player p = Play.Level(0);
        SceneLevels time = SceneLevels.thisLink;
        Assert.Contains("time left: 1:30", p.Do("show"));
        // The clock starts at 1:30, and no beep sounds before 0:06. Six beeps come before the
        // time-over panel, which stops time at 0:00.
        Until(p, () => time.timeMinutesToEnd == 0 && time.timeSecondsToEnd == 6, 90f);
        Assert.DoesNotContain("clipTimeBeep", Host.Sounds);
        Until(p, () => Play.One<PanelTimeOver>() != null, 8f);
        p.Frame();
        Assert.Equal(6, Host.Sounds.Count(s => s == "clipTimeBeep"));
        Assert.Contains("time left: 0:00", p.Do("show"));
        Assert.Equal(0f, Time.timeScale);

        // After the restart, 2 s of play leave 88 or 89 s, so the clock reads one minute and 28 or
        // 29 seconds depending on where the frames fall.
        p.Run("wait 1\nclick restart\nwait 2");
        Assert.Null(Play.One<PanelTimeOver>());
        Assert.Equal(1, time.timeMinutesToEnd);
        Assert.InRange(time.timeSecondsToEnd, 28, 29);
    }

    [Fact]
    public void TheTimerCountsAMinuteDownToFiftyNineSeconds()
    {
        Player p = Play.Level(0);
        // The seconds are set to 0 at 1:30, which makes the clock 1:00. One second later the
        // countdown borrows a minute and shows 0:59.
        SceneLevels.thisLink.timeSecondsToEnd = 0;
        p.Wait(1f);
        Assert.Equal(0, SceneLevels.thisLink.timeMinutesToEnd);
        Assert.Equal(59, SceneLevels.thisLink.timeSecondsToEnd);
        Assert.Contains("time left: 0:59", p.Do("show"));
    }

    [Fact]
    public void ALevelCompletedScoresStoresOpensTheNextAndGoesOn()
    {
        string prefs = Play.NewPrefs();
        Player p = Play.Level(0, prefs);
        Arrow(p, 8, 2, 0, 1);
        p.Wait(9f);
        // The expected score is derived from the final state because the coins taken vary. For
        // example, 2 coins and 80 s left give round(66.7) = 67 and round(88.9) = 89, so the score
        // is 3 × (100 + 67 + 89) = 768, worth 2 stars.
        int time = 60 * SceneLevels.thisLink.timeMinutesToEnd + SceneLevels.thisLink.timeSecondsToEnd;
        int coins = Mathf.RoundToInt(GlobalBase.instance.CoinsAmountTake / 3f * 100f);
        int score = 3 * (100 + coins + Mathf.RoundToInt(time / 90f * 100f));
        // Scores are stored under the level counted from 1, while stars are stored under the level
        // counted from 0.
        Assert.Equal(score, Profile.GetScoresLevel(1));
        Assert.Equal(score, Profile.ScoresAmountPlayer);
        Assert.Equal(coins == 100 ? 3 : coins >= 50 ? 2 : 1, Profile.GetStarInLevel(0));
        Assert.True(Profile.GetLevelOpen()[1]);
        p.Wait(4f);
        Assert.Contains("score " + score + ", total " + score + ", rank 1", p.Do("show"));

        p.Run("click nextLevel\nwait 2");
        Assert.Equal(1, SceneSelectLevel.Level);
        Assert.Equal(2, Host.Live<CharacterSheep>().Count());
        Assert.Contains("time left: 1:29", p.Do("show"));
    }

    [Theory]
    [InlineData(2, 0, 0, 2)]
    [InlineData(3, 0, 0, 3)]
    [InlineData(3, 1, 0, 1)]
    [InlineData(3, 1, 1, 3)]
    [InlineData(2, 1, 1, 2)]
    public void StarsCountSheepCoinsAndWolves(int coins, int wolves, int wolvesRemoved, int stars)
    {
        // With one sheep home and no wolves, 3 coins give 3 stars and 2 coins give 2. A wolf left
        // alive drops even 3 coins to 1 star, while a removed wolf counts as none.
        Player p = Play.Level(0);
        GlobalBase g = GlobalBase.instance;
        g.SheepCountFinish = 1;
        g.CoinsAmountTake = coins;
        g.EnemyCount = wolves;
        g.EnemyCountRemove = wolvesRemoved;
        PanelsInGameController.linkGo.ShowPanelLevelCompleted();
        p.Wait(1f);
        Assert.Equal(stars, Profile.GetStarInLevel(0));
    }

    [Theory]
    [InlineData(false, "Final")]
    [InlineData(true, "Menu")]
    public void NextAfterTheLastLevelGoesToTheFinalOrInATrialToTheMenu(bool trial, string scene)
    {
        Player p = Play.Start("Levels", trial: trial);
        // Level 3 is the last level. Next then goes to the final scene, or to the menu in a trial.
        SceneSelectLevel.Level = 3;
        p.Frame();
        GlobalBase.instance.SheepCountFinish = 2;
        PanelsInGameController.linkGo.ShowPanelLevelCompleted();
        p.Run("wait 1\nclick nextLevel\nwait 1");
        Assert.Equal(scene, Application.loadedLevelName);
    }

    [Fact]
    public void SheepsOverOffersRestartAndLevelSelect()
    {
        Player p = Play.Level(2);
        // Without arrows, level 2 loses its only sheep within 4.5 s. Restart brings back the time
        // scale, the removed count and the sheep.
        p.Wait(4.5f);
        Assert.NotNull(Play.One<PanelSheepsOver>());
        p.Run("click restart\nwait 1.5");
        Assert.Null(Play.One<PanelSheepsOver>());
        Assert.Equal(1, Time.timeScale);
        Assert.Equal(0, GlobalBase.instance.SheepCountRemove);
        Assert.NotNull(Sheep());
        p.Wait(4.5f);
        p.Run("click selectLevel\nwait 1");
        Assert.Equal("SelectLevels", Application.loadedLevelName);
    }

    [Fact]
    public void PauseStopsTheLevelUntilBackAndResetRestartsIt()
    {
        Player p = Play.Level(0);
        p.Run("wait 0.9\nclick pause\nwait 0.1");
        Assert.NotNull(Play.One<PanelLevelMenu_PC>());
        // Pausing sets the time scale to 0, so the sheep does not move for 2 s. Escape resumes
        // play.
        Assert.Equal(0f, Time.timeScale);
        Vector3 at = Sheep().transform.position;
        p.Wait(2f);
        Assert.Equal(at, Sheep().transform.position);
        p.Run("key escape\nwait 0.5");
        Assert.Equal(1f, Time.timeScale);
        p.Run("wait 3\nclick pause\nwait 0.1\nclick settings");
        Assert.NotNull(Play.One<PanelOptions>());
        p.Run("click back");
        Assert.NotNull(Play.One<PanelLevelMenu_PC>());
        p.Run("click backToLevel\nwait 3");
        Assert.Equal(1f, Time.timeScale);

        p.Run("click reset\nwait 1");
        // Reset puts the sheep back near its start and the clock back to 1:30, so after a second
        // it reads 1:29 or 1:30.
        Assert.InRange(Sheep().transform.position.x, 2f, 3f);
        Assert.Equal(1, SceneLevels.thisLink.timeMinutesToEnd);
        Assert.InRange(SceneLevels.thisLink.timeSecondsToEnd, 29, 30);
    }

    [Fact]
    public void HelpHintsEndOneAfterAnotherAsTheyAreMet()
    {
        Player p = Play.Level(0);
        p.Wait(0.1f);
        // Each hint ends once its action is done: laying an arrow, then the sheep following it,
        // and in level 1 a second press on a laid arrow. After that every HelpElement reports it
        // has ended.
        Assert.Contains("help: lay an arrow", p.Do("show"));
        Arrow(p, 8, 2, 0, 1);
        p.Wait(1.5f);
        Assert.Contains("the sheep follows the arrow", p.Do("show"));
        p.Wait(5f);
        Assert.True(Host.Live<HelpElement>().All(h => h.IsEnd()));

        p = Play.Level(1);
        p.Run("wait 0.1\npress 3 8\nrelease 3 8\nwait 1.5");
        Assert.Contains("press and release on the arrow", p.Do("show"));
        p.Run("press 3 8\nrelease 3 8\nwait 1.5");
        Assert.True(Host.Live<HelpElement>().All(h => h.IsEnd()));
    }

    [Fact]
    public void TheFinalPlaysItsSoundsAndPicturesThenGoesToTheMenu()
    {
        Player p = Play.Start("Final");
        p.Wait(0.1f);
        // The final plays night at once and ufo by 2.1 s. Its pictures are all shown by 12 s, and
        // it goes to the menu by 16 s.
        Assert.Contains("night", Host.Sounds);
        p.Wait(2f);
        Assert.Contains("ufo", Host.Sounds);
        p.Wait(10f);
        Assert.Contains("shows: darkness, ufo, beam, sheep taken", p.Do("show"));
        p.Wait(4f);
        Assert.Equal("Menu", Application.loadedLevelName);
    }

    [Fact]
    public void LevelMusicChangesTrackEveryThreeToFiveLevelsAndResumesAfterARestart()
    {
        Player p = Play.Level(0);
        AudioSource music = Play.Named("Music").audio;
        string first = music.clip.name;
        int same = 1;
        // Each pass sets the level back to 0 and then moves to the next level, so it never runs
        // past level 3. The track must last 3 to 5 levels and switch only between Music2 and
        // Music3.
        while (music.clip.name == first)
        {
            SceneSelectLevel.Level = 0;
            ControllerScenes.LevelNext();
            p.Wait(1f);
            same++;
        }
        Assert.InRange(same - 1, 3, 5);
        Assert.Contains(first, new[] { "Music2", "Music3" });
        Assert.Contains(music.clip.name, new[] { "Music2", "Music3" });

        p = Play.Level(2);
        p.Wait(5f);
        music = Play.Named("Music").audio;
        float at = music.time;
        // Five seconds into level 2 the sheep is lost and the music has faded to 0. Restart brings
        // the volume back, and play resumes from within a second of the same point rather than
        // from the start.
        Assert.Equal(0f, music.volume, 2);
        p.Run("click restart\nwait 1");
        Assert.True(music.isPlaying && music.volume > 0f);
        Assert.InRange(music.time, at - 1f, at + 1f);
    }
}

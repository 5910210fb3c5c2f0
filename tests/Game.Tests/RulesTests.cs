// The rules the jobs rest on: profiles kept in PlayerPrefs, fences and floor on the map, and the
// display's resolutions and field of view.
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// Tests here read and change static game state, so each one first calls Play.Start, which loads a
/// scene with a fresh temporary prefs file; the assembly turns off parallel test runs so these
/// shared statics don't clash.
/// </summary>
public class RulesTests
{
    [Fact]
    public void ProfileKeepsLevelsStarsAndScoresPerPlayer()
    {
        Play.Start("SelectLevels");
        Assert.Equal("Player", Profile.Name);
        // A new profile has only the first level open.
        Assert.Equal(new[] { true, false }, Profile.GetLevelOpen().Take(2));

        Profile.SetLevelOpen(1);
        Profile.SetStar(1, 2);
        Profile.SetScoresInLevel(2, 450);
        // The player's total score is kept apart from per-level scores, and the totals later
        // expect 450 in slot 0.
        Profile.ScoresAmountPlayer += 450;
        Assert.True(Profile.GetLevelOpen()[1]);
        Assert.Equal(2, Profile.GetStarInLevel(1));
        Assert.Equal(450, Profile.GetScoresLevel(2));
        Assert.Equal(0, Profile.GetScoresLevel(1));

        // The later asserts expect slot 3 to become active, so level and score reads see Bob's
        // empty data while slot 0 keeps its total; the names list has five slots, with empty
        // strings for unused ones.
        Profile.CreatePlayer("Bob", 3);
        Assert.False(Profile.GetLevelOpen()[1]);
        Assert.Equal(0, Profile.GetScoresLevel(2));
        Assert.Equal(new[] { 450, 0, 0, 0, 0 }, Profile.ScoresAmountPlayers());
        Assert.Equal(new[] { "Player", "", "", "Bob", "" }, Profile.GetNames());
    }

    [Fact]
    public void DeletingTheActiveProfileMakesTheFirstLeftActive()
    {
        Play.Start("Menu").Frame();
        Profile.CreatePlayer("Ann", 2);
        Profile.CreatePlayer("Bob", 4);
        // Deleting the active slot 4 is expected to make slot 0, the first one left, active.
        Profile.Delete(4);
        Assert.Equal(0, Profile.ActiveProfile);
        Assert.False(Profile.PlayerIs(4));
        // With slot 0 gone too, Ann in slot 2 is the first left and becomes active.
        Profile.Delete(0);
        Assert.Equal("Ann", Profile.Name);
        Assert.False(Profile.CheatcodeIs);
        Profile.NameRename(2, Profile.CHEATCODE);
        Assert.True(Profile.CheatcodeIs);
    }

    [Fact]
    public void FencesBlockBothSidesAndADecorationHidesFencesAroundIt()
    {
        Play.Start("Menu");
        // Angle 0 at (5,5) blocks moving up from (5,5) and down from (5,4); angle 90 blocks right
        // from (5,5) and left from (4,5).
        MapFence.Set(0, 5, 5, true);
        Assert.True(MapFence.FenceIs(5, 5, MoveTo.up));
        Assert.True(MapFence.FenceIs(5, 4, MoveTo.down));
        Assert.False(MapFence.FenceIs(5, 5, MoveTo.down));
        MapFence.Set(90, 5, 5, true);
        Assert.True(MapFence.FenceIs(5, 5, MoveTo.right));
        Assert.True(MapFence.FenceIs(4, 5, MoveTo.left));
        MapFence.Set(0, 5, 5, false);
        Assert.False(MapFence.FenceIs(5, 5, MoveTo.up));

        // A decoration at (7,7) makes each of its four neighbours see a fence on the side facing
        // it.
        MapFence.HideFenceSet(7, 7);
        Assert.True(MapFence.FenceIs(7, 8, MoveTo.up));
        Assert.True(MapFence.FenceIs(7, 6, MoveTo.down));
        Assert.True(MapFence.FenceIs(8, 7, MoveTo.right));
        Assert.True(MapFence.FenceIs(6, 7, MoveTo.left));
        MapFence.HideFenceDel(7, 7);
        Assert.False(MapFence.FenceIs(7, 8, MoveTo.up));
    }

    /// <summary>
    /// At (1,1) in the SelectLevels scene, heading up is expected to turn left, right to turn down,
    /// and left to stay left; FenceIsTurn returns true and writes the new heading back.
    /// </summary>
    [Theory]
    [InlineData(MoveTo.up, MoveTo.left)]
    [InlineData(MoveTo.right, MoveTo.down)]
    [InlineData(MoveTo.left, MoveTo.left)]
    public void FenceIsTurnTakesTheNextFreeWayAtACorner(MoveTo heading, MoveTo turned)
    {
        Play.Start("SelectLevels").Frame();
        CharacterSheep sheep = Play.One<CharacterSheep>();
        sheep.transform.position = new Vector3(1, 0, 1);
        sheep.Direction = heading;
        Assert.True(MapFence.FenceIsTurn(sheep));
        Assert.Equal(turned, sheep.Direction);
    }

    [Fact]
    public void FenceIsTurnFindsNoWayOutOfAFencedTile()
    {
        Play.Start("SelectLevels").Frame();
        CharacterSheep sheep = Play.One<CharacterSheep>();
        sheep.transform.position = new Vector3(5, 0, 5);
        MapFence.Set(0, 5, 5, true);
        // Together these four fences close all four sides of (5,5): the angle-0 fence at (5,6)
        // blocks down from (5,5), and the angle-90 fence at (6,5) blocks left.
        MapFence.Set(0, 5, 6, true);
        MapFence.Set(90, 5, 5, true);
        MapFence.Set(90, 6, 5, true);
        sheep.Direction = MoveTo.down;
        Assert.False(MapFence.FenceIsTurn(sheep));
        Assert.Equal(MoveTo.down, sheep.Direction);
    }

    [Fact]
    public void ResolutionsRunFromFiveByFourToSixteenByNine()
    {
        Play.Start("Menu");
        Resolution[] list = Display.Resolutions();
        // 1.25 is 5:4 and 1.777778 is about 16:9; 1366x768 is about 1.779 and 2560x1080 about
        // 2.37, so both fall outside.
        Assert.All(list, r => Assert.InRange((float)r.width / r.height, 1.25f, 1.777778f));
        Assert.True(Display.ResolutionIs(1280, 1024));
        Assert.True(Display.ResolutionIs(1920, 1080));
        Assert.False(Display.ResolutionIs(1366, 768));
        Assert.False(Display.ResolutionIs(2560, 1080));
    }

    [Fact]
    public void FieldOfViewFollowsTheAspectOutsideTheLevels()
    {
        Play.Start("Menu");
        Display.SetResolution(1280, 720, false);
        Display.UpdateFOV();
        // Outside the levels the field of view is 9.6 at 16:9 and 13.6 at 5:4, checked to three
        // decimals; in Levels it stays 11.5.
        Assert.Equal(9.6f, Camera.main.fov, 3);
        Display.SetResolution(1280, 1024, false);
        Display.UpdateFOV();
        Assert.Equal(13.6f, Camera.main.fov, 3);
        Play.Start("Levels");
        Display.UpdateFOV();
        Assert.Equal(11.5f, Camera.main.fov, 3);
    }
}

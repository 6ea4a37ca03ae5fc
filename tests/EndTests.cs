/*
 * End-of-level behaviour is checked through the Play helper: each test loads a level, places
 * children with Place, sends input as Run commands and steps frames. It then reads engine state,
 * the GUI records in Host.Drawn and the lines in Play.Printed. The cases are being caught by the
 * loafer, a shot or a looker's square, winning, pausing, and a restart by PlayerScript on contact.
 * Watch subscribes to the current level's PlayerDeathController, so it runs after Play.Level.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class EndTests
{
    static Transform Find(string name) { return GameObject.Find(name).transform; }

    /// <summary>
    /// The trailing space keeps the count to scene N itself: for N = 3 it matches "scene 3 ..." but
    /// not "scene 30 ...". A count of 2 means the scene was loaded a second time.
    /// </summary>
    static int Loads(int scene) { return Play.Printed.Count(p => p.StartsWith("scene " + scene + " ")); }

    /// <summary>A yeller's shot standing or flying at a spot.</summary>
    static void Shoot(float x, float speed)
    {
        // The shot is cloned from the level's yeller at height 1.2, so a level must be loaded
        // before this is called.
        YellerScript yeller = Play.Find<YellerScript>("Yeller");
        BullyProjectileScript shot = (BullyProjectileScript)Object.Instantiate(yeller.ProjectilePrefab, new Vector3(x, 1.2f, 0), Quaternion.identity);
        shot.Speed = speed;
        shot.Range = 10;
        shot.Source = yeller;
    }

    static void BothInTheGoal()
    {
        Play.Place("BoyObject", -5.5f);
        Play.Place("GirlObject", -4.5f);
    }

    [Fact]
    public void CaughtChildFreezesTheLevelSpinsUpStampedAndThenARestartsOrBLeaves()
    {
        Play.Level();
        Play.Place("GirlObject", 22.6f);
        // Holding the axis at 1 for five frames walks the girl from 22.6 to the loafer. Setting it
        // back to 0 stops her from moving on.
        Play.Run("axis Horizontal Girl 1");
        Play.Frames(5);
        Play.Run("axis Horizontal Girl 0");
        Assert.False(Find("GirlObject").GetComponent<MovementScript>().enabled || Find("Loafer").GetComponent<Animator>().enabled);
        Play.Frames(40);
        Assert.Equal(new Color(45f / 255, 45f / 255, 45f / 255, 1), Find("Backdrop(Clone)").GetComponent<SpriteRenderer>().color);
        Assert.Equal(6, Find("GirlObject").GetComponent<SpriteRenderer>().sortingOrder);
        Transform picture = Find("GirlCaught(Clone)");
        Assert.NotEqual(0, picture.rotation.angle);
        // After 120 frames, the caught picture sits at the camera's x and y with z 0. Its scale is
        // two fifths of twice the camera size, so an orthographicSize of 5 gives 2, compared to 3
        // decimals.
        Play.Frames(80);
        Vector3 view = Camera.main.transform.position;
        Assert.Equal(new Vector3(view.x, view.y, 0), picture.position);
        Assert.Equal(Camera.main.orthographicSize * 2 / 5, picture.localScale.x, 3);
        Assert.Equal(picture.localScale, Find("GirlCaughtStamped(Clone)").localScale);
        Assert.Contains("SoundController play one shot bullied", Play.Printed);
        Assert.Equal(-1, Find("Loafer").GetComponent<SpriteRenderer>().sortingOrder);
        Assert.Equal(InputState.Lose, PlayerInputState.GetInputState());
        Assert.Contains("box (160, 630, 960, 72) ", Host.Drawn);
        Assert.Contains("label (367, 648, 0, 36) - Restart", Host.Drawn);

        // A for the girl restarts: the scene counts a second load, and one frame later she is back
        // at x 2.
        Play.Run("tap A Button Girl");
        Assert.Equal(2, Loads(3));
        Play.Frames(1);
        Assert.Equal(2, Find("GirlObject").position.x);
        // After the restart, the boy is placed at 23.2 and 110 frames run before M is tapped,
        // which must load level 1.
        Play.Frames(180);
        Play.Place("BoyObject", 23.2f);
        Play.Frames(110);
        Play.Run("tap M");
        Assert.Equal(1, Application.loadedLevel);
    }

    /// <summary>
    /// Filled by Watch. xUnit makes a new test object for each case, so the list starts empty every
    /// time.
    /// </summary>
    readonly List<PlayerDeathController.Player> deaths = new List<PlayerDeathController.Player>();

    void Watch() { Play.Find<PlayerDeathController>("Game").PlayerDeath += (player, cause) => deaths.Add(player); }

    /// <summary>
    /// Rows: with the boy at 10, the shot catches him unless the shield or the hiding spot covers
    /// him. With the girl at 10.3, she is caught when he is covered, except that speed 4 with the
    /// shield catches neither. With the boy at 0, the girl is caught.
    /// </summary>
    [Theory]
    [InlineData(10, 20, -4, false, false, "Boy")]
    [InlineData(10, 20, -4, true, false, "")]
    [InlineData(10, 20, -4, false, true, "")]
    [InlineData(10, 10.3f, -4, true, false, "Girl")]
    [InlineData(10, 10.3f, 4, true, false, "")]
    [InlineData(10, 10.3f, -4, false, true, "Girl")]
    [InlineData(10, 10.3f, -4, false, false, "Boy")]
    [InlineData(0, 10, -4, true, false, "Girl")]
    public void ShotCatchesByTheShieldHidingAndWhoItReachesFirst(float boyX, float girlX, float speed, bool shield, bool hiding, string caught)
    {
        Play.Level();
        Play.Place("BoyObject", boyX);
        Play.Place("GirlObject", girlX);
        Play.Place("HidingSpot", hiding ? boyX : -2.5f, 1);
        if (shield)
            Play.Run("tap Y Button Boy");
        // Watch comes after these frames, so only deaths caused by the shot are listed.
        Play.Frames(2);
        Watch();
        Shoot(10, speed);
        Play.Frames(1);
        Assert.Equal(caught, string.Join(" ", deaths));
        Assert.Equal(shield && caught == "", GameObject.Find("Shot(Clone)") == null);
    }

    [Theory]
    [InlineData(true, "")]
    [InlineData(false, "Boy")]
    public void BullyCatchesTheBoyUnlessHeHidesAndAlwaysTheGirl(bool hiding, string boyCaught)
    {
        Play.Level();
        // The boy starts at 22.6 and is moved to 23.4, onto the spot in the hiding row, only after
        // Watch. The girl at 24.4 is then caught in both rows.
        Play.Place("HidingSpot", hiding ? 23.4f : -2.5f, 1);
        Play.Place("BoyObject", 22.6f);
        Play.Frames(2);
        Watch();
        Play.Place("BoyObject", 23.4f);
        Play.Frames(1);
        Assert.Equal(boyCaught, string.Join(" ", deaths));
        Play.Place("BoyObject", 0);
        Play.Place("GirlObject", 24.4f);
        Play.Frames(1);
        Assert.Equal("Girl", deaths.Last().ToString());
    }

    [Theory]
    [InlineData("Looker", 52.6f, 7)]
    [InlineData("Yeller", 10, 6)]
    public void CaughtByALookersSquareOrAShotBringsTheLookerOrYellerForward(string source, float x, int order)
    {
        // The boy is placed on the looker's square at 52.6 or on a shot at 10. Three frames later
        // the source must be drawn at order 7 or 6, with its animator stopped.
        Play.Level();
        if (source == "Yeller")
            Shoot(x, 0);
        Play.Place("BoyObject", x);
        Play.Frames(3);
        Assert.Equal(order, Find(source).GetComponent<SpriteRenderer>().sortingOrder);
        Assert.False(Find(source).GetComponent<Animator>().enabled);
    }

    [Fact]
    public void WinningSavesTheLevelThenHighFiveTeacherAndStampedBulliesThenANextLevel()
    {
        Play.Level();
        BothInTheGoal();
        Play.Frames(2);
        // Two frames after both children reach the goal, BTB.txt in persistentDataPath must hold a
        // line reading 3.
        Assert.Contains("3", File.ReadAllLines(Path.Combine(Application.persistentDataPath, "BTB.txt")));
        Play.Frames(30);
        Assert.Equal(Find("BoyHighFive(Clone)").position.x, Find("GirlHighFive(Clone)").position.x, 3);
        Assert.Equal(1, Find("Backdrop(Clone)").GetComponent<SpriteRenderer>().color.a);
        Assert.Contains("SoundController play one shot high five", Play.Printed);
        Play.Frames(200);
        Assert.Equal(4, Play.Printed.Count(p => p == "SoundController play one shot stamp"));
        Assert.Equal(1, Find("LookerPicture(Clone)").GetComponent<SpriteRenderer>().color.a);
        Assert.Equal(new Color(0, 0, 0), Find("WinText(Clone)(Clone)").GetComponent<TextMesh>().color);
        Assert.Equal(InputState.Win, PlayerInputState.GetInputState());
        Assert.Contains("label (367, 648, 0, 36) - Continue", Host.Drawn);
        Play.Run("tap Return");
        Assert.Equal(4, Application.loadedLevel);

        // A second win in a fresh Play.Level, followed by B for the boy, must show Level 1 in the
        // LevelName text.
        Play.Level();
        BothInTheGoal();
        Play.Frames(250);
        Play.Run("tap B Button Boy");
        Play.Frames(1);
        Assert.Equal("Level 1", Play.Find<TextMesh>("LevelName").text);
    }

    [Theory]
    [InlineData(3, "Teacher(Clone)", null)]
    [InlineData(4, "SittingTeacher(Clone)", "Desk(Clone)")]
    public void TeacherStandsOrSitsAtADeskByTheGoalsType(int scene, string teacher, string desk)
    {
        // Scene 3 gives a standing teacher and no desk; scene 4 gives a sitting teacher placed
        // higher than a desk.
        Play.Level(scene);
        BothInTheGoal();
        Play.Frames(130);
        Assert.NotNull(GameObject.Find(teacher));
        Assert.Equal(desk == null, GameObject.Find("Desk(Clone)") == null);
        if (desk != null)
            Assert.True(Find(teacher).position.y > Find(desk).position.y);
    }

    [Fact]
    public void WinningTheLastLevelGoesToTheCredits()
    {
        Play.Level(7);
        BothInTheGoal();
        Play.Frames(250);
        Play.Run("tap A Button Girl");
        Assert.Equal(2, Application.loadedLevel);
    }

    [Fact]
    public void PauseHoldsTimeStillDarkensShowsTheBarAndMutesThenPlaysOnOrLeaves()
    {
        Play.Level();
        // While paused, the walker's x stays put and timeScale is 0. A second Escape removes the
        // backdrop and unmutes the music.
        Play.Run("tap Escape");
        float walker = Find("Walker").position.x;
        Play.Frames(50);
        Assert.Equal(walker, Find("Walker").position.x);
        Assert.Equal(0, Time.timeScale);
        Assert.Equal(new Color(0, 0, 0, 0.25f), Find("Backdrop(Clone)").GetComponent<SpriteRenderer>().color);
        Assert.Contains("label (160, 45, 960, 540) controls", Host.Drawn);
        Assert.Contains("box (160, 630, 960, 72) ", Host.Drawn);
        Assert.Contains("MusicController mute on", Play.Printed);
        Play.Run("tap Escape");
        Assert.Null(GameObject.Find("Backdrop(Clone)"));
        Assert.Contains("MusicController mute off", Play.Printed);
        Play.Frames(5);
        Assert.NotEqual(walker, Find("Walker").position.x);

        // Start, then Return, must restart the level with timeScale back at 1.
        Play.Run("tap Start Button", "tap Return");
        Assert.Equal(2, Loads(3));
        Assert.Equal(1, Time.timeScale);
        Play.Frames(180);
        Play.Run("tap Escape", "tap B Button Girl");
        Assert.Equal(1, Application.loadedLevel);
    }

    [Theory]
    [InlineData("Loafer", 24, false, true)]
    [InlineData("Loafer", 24, true, false)]
    [InlineData("VisionSquare", 52.5f, false, true)]
    [InlineData("VisionSquare", 52.5f, true, false)]
    [InlineData("Shot", 10, false, true)]
    public void PlayerScriptRestartsTheLevelOnContactUnlessTheBoyHides(string what, float x, bool hiding, bool restarts)
    {
        Play.Level();
        Find("BoyObject").gameObject.AddComponent<PlayerScript>();
        GameObject.Find("VisionSquare").GetComponent<BoxCollider2D>().isTrigger = true;
        if (what == "Shot")
            Shoot(x, 0);
        Play.Place("HidingSpot", hiding ? x - 1.4f : -2.5f, 1);
        // The boy first stands 1.4 left of the thing, then moves to 0.6 left, so the contact
        // begins in the last frame. In the hiding rows, the spot is where he started.
        Play.Place("BoyObject", x - 1.4f);
        Play.Frames(2);
        Play.Place("BoyObject", x - 0.6f);
        Play.Frames(1);
        Assert.Equal(restarts ? 2 : 1, Loads(3));
    }
}

/*
 * Drives a level scene frame by frame through Play and checks the results against exact positions,
 * input flags, animator values and printed sound calls. The checks cover the camera intro and
 * follow, the children's walking, jumping, rolling and powers, and the bullies, doors, hiding spot
 * and speaker. Most tests begin with Play.Level, which loads scene 3 and runs 180 frames so the
 * intro has handed input back. Tests that must watch the intro or early timers call Play.Start(3)
 * instead. Every Start clears the axes and Printed, so sound checks only see the current test.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class LevelTests
{
    /// <summary>
    /// Each access runs a new lookup by name, so Same(Boy, ...) compares against the object in the
    /// scene loaded now, never one kept from an earlier Start.
    /// </summary>
    static Transform Boy { get { return GameObject.Find("BoyObject").transform; } }
    static Transform Girl { get { return GameObject.Find("GirlObject").transform; } }
    static Camera View { get { return Camera.main; } }

    [Fact]
    public void IntroSnapsToTheGoalHoldsPansAndResizesToTheChildrenThenFollows()
    {
        // Start rather than Level, so the intro is watched from its first frame.
        Play.Start(3);
        Play.Frames(1);
        // One frame in, the camera has jumped to (-5, 1.5) with z -10, the same spot the pan at
        // the end of this test goes back to.
        Assert.Equal(new Vector3(-5, 1.5f, -10), View.transform.position);
        // The girl is moved to 20 before the intro ends. The boy starts at 0, so the children's
        // midpoint becomes 10, which is where the camera ends up.
        Play.Place("GirlObject", 20);
        // 96 frames in, the camera still holds its first spot and the boy is still locked.
        Play.Frames(95);
        Assert.Equal(new Vector3(-5, 1.5f, -10), View.transform.position);
        Assert.False(PlayerInputState.CanBoyMove);
        // By frame 136 the camera is between its start and its target, so the pan is under way but
        // not finished.
        Play.Frames(40);
        Assert.InRange(View.transform.position.x, -4.9f, 9.9f);
        // By frame 181 input is back and the camera is centred on the midpoint, x 10.
        Play.Frames(45);
        Assert.True(PlayerInputState.CanBoyMove);
        Assert.Equal(10, View.transform.position.x, 2);
        // The expected size is a 30-unit width over twice the 16:9 aspect. 30 / 3.556 = 8.44
        // half-height units, which is the orthographic size that shows that width.
        Assert.Equal(30 / (2 * 16f / 9), View.orthographicSize, 2);
        // The girl walks left for 50 frames. The numbers fit 49 steps of 0.1: she goes from 20 to
        // 15.1 and the midpoint from 10 to 7.55, which is 7.5 at one decimal.
        Play.Hold("Horizontal Girl", -1, 50);
        Assert.Equal(7.5, View.transform.position.x, 1);

        // The follow controller is switched off so that only the pan moves the camera.
        View.GetComponent<CameraController>().enabled = false;
        PanToPointCamera pan = View.GetComponent<PanToPointCamera>();
        pan.destination = new Vector2(-5, 1.5f);
        pan.enabled = true;
        Play.Frames(80);
        // After 80 frames the camera is exactly on the destination, with z kept at -10, and the
        // pan reports that it has finished.
        Assert.Equal(new Vector3(-5, 1.5f, -10), View.transform.position);
        Assert.False(pan.IsTransitioning());
    }

    [Fact]
    public void FollowViewStaysInsideTheBoundsAndOverallViewFitsThem()
    {
        Play.Level();
        Play.Place("BoyObject", -13);
        Play.Place("GirlObject", -11);
        // Both children are near the left edge, and two frames let the camera move to them.
        Play.Frames(2);
        // The expected x reads as a left bound of -15 plus a half-width of 7 × 16/9 = 12.44, about
        // -2.56. A size-7 view therefore ends exactly at x -15.
        Assert.Equal(-15 + 7 * 16f / 9, View.transform.position.x, 2);
        Assert.Equal(5, View.transform.position.y, 2);

        // For this level the calculator gives centre (23, 6) and size 76 / 3.556 = 21.375, which
        // fits a 76-unit width. A new calculator is made for each reading, and the one made after
        // the sprite swap picks up the new bounds.
        CameraInformation overall = new OverallViewCameraCalculator().CalculateCameraInformation();
        Assert.Equal(new Vector2(23, 6), overall.position);
        Assert.Equal(76 / (2 * 16f / 9), overall.size, 2);
        // A 20 by 16 sprite needs size 16 / 2 = 8 for its height but only 20 / 3.556 = 5.63 for
        // its width. The larger value, 8, is expected, so the view fits the tighter side.
        Play.Find<SpriteRenderer>("CameraBounds").sprite = new Sprite("CameraBounds", 20, 16);
        Assert.Equal(8, new OverallViewCameraCalculator().CalculateCameraInformation().size, 2);
    }

    [Fact]
    public void EachChildWalksOnItsOwnAxis()
    {
        Play.Level();
        // Only the boy's own axis moves him. 20 frames take him from 0 to -1.9, which is 19 steps
        // of 0.1, while the girl stays at her start of 2.
        Play.Hold("Horizontal Boy", -1, 20);
        Assert.Equal(-1.9, Boy.position.x, 2);
        Assert.Equal(2, Girl.position.x);
        // Her own axis moves her 9 steps of 0.1 in 10 frames, the same one-frame lag.
        Play.Hold("Horizontal Girl", 1, 10);
        Assert.Equal(2.9, Girl.position.x, 2);
    }

    [Fact]
    public void WallsStopAndFloorsLandExactly()
    {
        Play.Level();
        // He starts 3.2 units above the floor, so a single hold checks both the wall stop and the
        // landing.
        Play.Place("BoyObject", -12.5f, 4);
        Play.Hold("Horizontal Boy", -1, 60);
        // After 60 frames he is flush at the wall at -13.5, exactly at floor height 0.8, and
        // grounded, with no overshoot and no sinking.
        Assert.Equal(-13.5, Boy.position.x, 3);
        Assert.Equal(0.8, Boy.position.y, 3);
        Assert.True(Boy.GetComponent<MovementScript>().isGrounded);
        // Walking left from 2, the girl stops at -7.5, well short of where the boy got to.
        Play.Hold("Horizontal Girl", -1, 100);
        Assert.Equal(-7.5, Girl.position.x, 3);
    }

    [Fact]
    public void GirlJumpsUpThroughThePlatformAndLandsOnIt()
    {
        Play.Level();
        Play.Place("GirlObject", 9);
        // She starts under the platform at x 9, and one jump carries her up through it. After 80
        // frames she rests at 1.8, one unit above the floor height of 0.8.
        Play.Run("tap A Button Girl");
        Play.Frames(80);
        Assert.Equal(1.8, Girl.position.y, 3);
        // Walking right for 30 frames and then waiting 30 more brings her back down to the floor
        // at 0.8.
        Play.Hold("Horizontal Girl", 1, 30);
        Play.Frames(30);
        Assert.Equal(0.8, Girl.position.y, 3);
    }

    [Fact]
    public void RollIsFastLockedAndCooledDown()
    {
        Play.Level();
        // A one-frame hold sets a leftward facing but, with the one-frame lag, takes no step, so
        // the roll goes left.
        Play.Hold("Horizontal Boy", -1, 1);
        Play.Run("tap A Button Boy");
        Assert.Contains("SoundController play one shot roll", Play.Printed);
        Assert.False(PlayerInputState.CanBoyMove);
        Assert.True(Boy.GetComponent<Animator>().GetBool("physicalAction"));
        // Pushing right during the roll does not change it. After 10 frames he is at -2.3, still
        // moving left at about 0.23 a frame, against a walk speed of 0.1.
        Play.Run("axis Horizontal Boy 1");
        Play.Frames(10);
        Assert.Equal(-2.3, Boy.position.x, 2);
        Play.Frames(10);
        // 20 frames after the tap the roll is over and the boy can move again.
        Assert.True(PlayerInputState.CanBoyMove);
        Assert.InRange(Boy.position.x, -2.6f, -1.8f);
        // A tap straight after the roll leaves movement unlocked, so no new roll starts during the
        // cooldown.
        Play.Run("axis Horizontal Boy 0", "tap A Button Boy");
        Assert.True(PlayerInputState.CanBoyMove);
    }

    [Fact]
    public void RollGoesOnUnderTheLowCeilingAndIntoTheVent()
    {
        Play.Level();
        // From -6.5 the leftward roll heads under the low ceiling.
        Play.Place("BoyObject", -6.5f);
        Play.Hold("Horizontal Boy", -1, 1);
        Play.Run("tap A Button Boy");
        Play.Frames(30);
        // After 30 frames he has rolled to between -11.2 and -10.475, the collider is 1.6 tall and
        // his movement is back.
        Assert.InRange(Boy.position.x, -11.2f, -10.475f);
        Assert.Equal(1.6f, Boy.GetComponent<BoxCollider2D>().size.y);
        Assert.True(PlayerInputState.CanBoyMove);
        // 30 more frames let the cooldown pass. The next roll takes him into the vent, and 70
        // frames later he stands at (58, 0.8, 0) and the vent sound has played.
        Play.Frames(30);
        Play.Run("tap A Button Boy");
        Play.Frames(70);
        Assert.Equal(new Vector3(58, 0.8f, 0), Boy.position);
        Assert.Contains("SoundController play one shot vent", Play.Printed);

        // The scene is loaded again with the boy squashed to 0.4 height and the 180-frame intro
        // run. A roll from there must still end within 30 frames and give movement back.
        Play.Start(3);
        Boy.localScale = new Vector3(1, 0.4f, 1);
        Play.Frames(180);
        Play.Run("tap A Button Boy");
        Play.Frames(30);
        Assert.True(PlayerInputState.CanBoyMove);
    }

    [Fact]
    public void GirlJumpsOnlyFromTheGroundAndHerPowerWaitsForTheLanding()
    {
        Play.Level();
        // Y is tapped one frame after the jump starts, while she is in the air, and no force field
        // appears.
        Play.Run("press A Button Girl", "frames 1", "tap Y Button Girl", "release A Button Girl");
        Assert.Null(GameObject.FindWithTag("ForceField"));
        Play.Frames(17);
        // 17 frames later she is still in the air, between 1.5 and 2.1, and her power is locked.
        Assert.InRange(Girl.position.y, 1.5f, 2.1f);
        Assert.False(PlayerInputState.CanGirlPower);
        // A second A tap in the air makes no second jump, so the jump sound appears exactly once.
        Play.Run("tap A Button Girl");
        Assert.Single(Play.Printed, "SoundController play one shot jump");
        Play.Frames(80);
        Assert.Equal(0.8, Girl.position.y, 3);
        // Once she has landed at 0.8, the same Y tap does create the field.
        Play.Run("tap Y Button Girl");
        Assert.NotNull(GameObject.FindWithTag("ForceField"));
    }

    [Fact]
    public void ShieldFollowsTheBoyHalvesHisSpeedBlocksHisRollAndStopsShots()
    {
        Play.Level();
        // The shield is made a child of the boy, so its position follows his.
        Play.Run("tap Y Button Boy");
        Transform shield = GameObject.FindWithTag("ProjectileShield").transform;
        Assert.Same(Boy, shield.parent);
        Assert.Contains("SoundController play one shot shield", Play.Printed);
        // 21 frames at full right give x 1, which is 20 steps of 0.05, half the normal 0.1.
        Play.Hold("Horizontal Boy", 1, 21);
        Assert.Equal(1, Boy.position.x, 2);
        Assert.Equal(Boy.position, shield.position);
        // Rolling is blocked while the shield is up, so no roll sound plays.
        Play.Run("tap A Button Boy");
        Assert.DoesNotContain("SoundController play one shot roll", Play.Printed);

        // He stands beside the yeller at 37 for 150 frames. The yeller yells, yet the boy keeps
        // his movement.
        Play.Place("BoyObject", 37);
        Play.Frames(150);
        Assert.True(PlayerInputState.CanBoyMove);
        Assert.Contains("yelled", Play.Find<Animator>("Yeller").Triggers);
        // A second Y tap removes the shield. After that, 11 frames give 10 full steps of 0.1, from
        // 37 to 38.
        Play.Run("tap Y Button Boy");
        Assert.Null(GameObject.FindWithTag("ProjectileShield"));
        Play.Hold("Horizontal Boy", 1, 11);
        Assert.Equal(38, Boy.position.x, 2);
    }

    [Fact]
    public void BubbleFollowsTheGirlWhileSheCannotMoveJumpOrInteract()
    {
        Play.Level();
        // Her power adds a ForceField child to her and sets powerOn.
        Play.Run("tap Y Button Girl");
        Transform bubble = GameObject.FindWithTag("ForceField").transform;
        Assert.Same(Girl, bubble.parent);
        Assert.True(Girl.GetComponent<Animator>().GetBool("powerOn"));
        // A right hold and a jump tap inside the bubble change nothing. 10 frames later she is
        // still at her start (2, 0.8, 0) and cannot interact.
        Play.Hold("Horizontal Girl", 1, 10);
        Play.Run("tap A Button Girl");
        Play.Frames(10);
        Assert.Equal(new Vector3(2, 0.8f, 0), Girl.position);
        Assert.False(PlayerInputState.CanGirlInteract);
        Play.Frames(20);
        // Tapping Y again removes the bubble and gives back both movement and interaction.
        Play.Run("tap Y Button Girl");
        Assert.Null(GameObject.FindWithTag("ForceField"));
        Assert.True(PlayerInputState.CanGirlMove && PlayerInputState.CanGirlInteract);
    }

    [Fact]
    public void BubblePushesABullyOutAndKeepsItOut()
    {
        Play.Level();
        // With her bubble on at 22.5, the Loafer ends at 24.5 within 60 frames, and the boy's
        // movement stays unlocked.
        Play.Place("GirlObject", 22.5f);
        Play.Run("tap Y Button Girl");
        Play.Frames(60);
        Assert.Equal(24.5, Play.Find<Transform>("Loafer").position.x, 1);
        Assert.True(PlayerInputState.CanBoyMove);
    }

    [Fact]
    public void DistractionDrawsItsBullyWhileOnAndEndsAfterItsCooldown()
    {
        Play.Level();
        Play.Place("GirlObject", 17.2f);
        Play.Frames(2);
        Play.Run("tap X Button Girl");
        Assert.Contains("SoundController play one shot distraction", Play.Printed);
        Assert.True(Play.Find<Animator>("Distraction").GetBool("on"));
        // 140 frames after the tap the Loafer has come to 19. By frame 150 the distraction is off
        // and the sound has stopped, and 130 frames later the Loafer is back at 24.
        Play.Frames(140);
        Transform loafer = Play.Find<Transform>("Loafer");
        Assert.Equal(19, loafer.position.x);
        Play.Frames(10);
        Assert.False(Play.Find<Animator>("Distraction").GetBool("on"));
        Assert.Contains("SoundController stop", Play.Printed);
        Play.Frames(130);
        Assert.Equal(24, loafer.position.x);
    }

    [Fact]
    public void DoorUnlocksAtFirstUseThenCarriesAChildToThePairedDoor()
    {
        Play.Level();
        // The first X at 14 only unlocks: the other door shows OpenDoor and the boy stays where he
        // is. The second X moves him to (35, 0.8, 0) within 60 frames and leaves his interaction
        // unlocked.
        Play.Place("BoyObject", 14);
        Play.Frames(2);
        Play.Run("tap X Button Boy");
        Assert.Equal("OpenDoor", Play.Find<SpriteRenderer>("OtherDoor").sprite.name);
        Assert.Equal(14, Boy.position.x);
        Play.Run("tap X Button Boy");
        Play.Frames(60);
        Assert.Equal(new Vector3(35, 0.8f, 0), Boy.position);
        Assert.True(PlayerInputState.CanBoyInteract);
    }

    [Fact]
    public void HidingSpotHidesTheBoyGreyWhileHeIsInside()
    {
        Play.Level();
        // At -2.5 he is in the hiding spot, with hide set and a grey sprite. Moving him to 0 and
        // waiting 30 frames clears both.
        Play.Place("BoyObject", -2.5f);
        Play.Frames(2);
        Assert.True(Boy.GetComponent<BoyPowerScript>().hide);
        Assert.Equal(Color.gray, Boy.GetComponent<SpriteRenderer>().color);
        Play.Place("BoyObject", 0);
        Play.Frames(30);
        Assert.False(Boy.GetComponent<BoyPowerScript>().hide);
        Assert.Equal(Color.white, Boy.GetComponent<SpriteRenderer>().color);
    }

    /// <summary>A wall a designer puts in the level.</summary>
    static void Wall(float x)
    {
        // The 0.5 by 2 collider is centred on (x, 1), so it covers y 0 to 2 and x - 0.25 to x +
        // 0.25. A wall at 31.5 therefore has its left face at 31.25.
        GameObject wall = new GameObject("Wall");
        wall.transform.position = new Vector3(x, 1, 0);
        wall.AddComponent<BoxCollider2D>().size = new Vector2(0.5f, 2);
    }

    /// <summary>The lowest and highest x an object reaches over some frames.</summary>
    static Vector2 Span(string name, int frames)
    {
        // The watched transform is kept across frames: when the name is not found, the last
        // transform found is still read.
        Transform watched = null;
        // The span starts inverted, MaxValue then MinValue, so the first reading sets both ends.
        // If the object is never found, the span comes back still inverted.
        Vector2 span = new Vector2(float.MaxValue, float.MinValue);
        for (int i = 0; i < frames; i++)
        {
            Play.Frames(1);
            GameObject found = GameObject.Find(name);
            watched = found == null ? watched : found.transform;
            if (watched != null)
                span = new Vector2(Mathf.Min(span.x, watched.position.x), Mathf.Max(span.y, watched.position.x));
        }
        return span;
    }

    [Fact]
    public void WalkerPatrolsItsRangeAndTurnsAtItsEndsAndAtWalls()
    {
        Play.Level();
        // Over 400 frames the walker reaches both ends of its range, 27 and 33.
        Vector2 span = Span("Walker", 400);
        Assert.InRange(span.x, 26.9f, 27.1f);
        Assert.InRange(span.y, 32.9f, 33.1f);
        // After a wall is added at 31.5 and 150 frames pass, the right end drops to 30.6 to 30.75,
        // short of the wall's face at 31.25. The left end stays at 27.
        Wall(31.5f);
        Play.Frames(150);
        span = Span("Walker", 300);
        Assert.InRange(span.x, 26.9f, 27.1f);
        Assert.InRange(span.y, 30.6f, 30.75f);
    }

    [Fact]
    public void YellerShootsEveryTimeBetweenShotsAndTheShotFliesItsRangeOrBreaksOnAWall()
    {
        Play.Start(3);
        // There is no shot through 99 frames, and by frame 101 the yeller has yelled.
        Play.Frames(99);
        Assert.Null(GameObject.Find("Shot(Clone)"));
        Play.Frames(2);
        Assert.Contains("yelled", Play.Find<Animator>("Yeller").Triggers);
        // Over 60 frames the shot's lowest x is 35.8 to 36, and afterwards it is gone, so it flies
        // its range and is then removed.
        Vector2 span = Span("Shot(Clone)", 60);
        Assert.InRange(span.x, 35.8f, 36f);
        Assert.Null(GameObject.Find("Shot(Clone)"));
        // With a wall at 38, a shot is still out 45 frames later and none is left 20 frames after
        // that.
        Wall(38);
        Play.Frames(45);
        Assert.NotNull(GameObject.Find("Shot(Clone)"));
        Play.Frames(20);
        Assert.Null(GameObject.Find("Shot(Clone)"));
    }

    [Fact]
    public void YellerRemovesAShotAtOnceWhenTheHiddenBoyIsAtItAndAShieldIsInTheLevel()
    {
        Play.Level();
        // The hiding spot is moved next to the yeller, the shield is raised at 38.6, and the
        // hidden boy is then put at 39.5.
        Play.Place("HidingSpot", 39.5f, 1);
        Play.Place("BoyObject", 38.6f);
        Play.Run("tap Y Button Boy");
        Play.Place("BoyObject", 39.5f);
        Animator yeller = Play.Find<Animator>("Yeller");
        yeller.Triggers.Clear();
        // All 130 frames are checked and no shot is left at the end of any of them, yet the yeller
        // does yell. A shot is therefore removed in the same frame it appears.
        for (int i = 0; i < 130; i++)
        {
            Play.Frames(1);
            Assert.Null(GameObject.Find("Shot(Clone)"));
        }
        Assert.Contains("yelled", yeller.Triggers);
        // Once the shield is dropped, the next shot flies left past 39.
        Play.Run("tap Y Button Boy");
        Assert.True(Span("Shot(Clone)", 110).x < 39);
    }

    [Fact]
    public void LookerGoesNotLookingTurningLookingWithItsSquareOnTheBullyLayerOnlyWhileLooking()
    {
        // Start rather than Level, so the cycle is seen from frame 0: not looking at 99, turning
        // by 120, looking by 200 and not looking again by 320.
        Play.Start(3);
        GameObject square = GameObject.Find("VisionSquare");
        LookerScript looker = Play.Find<LookerScript>("Looker");
        int bully = LayerMask.NameToLayer("Bully");
        Play.Frames(99);
        Assert.Equal(LookerScript.LookState.NotLooking, looker.GetLookState());
        Play.Frames(21);
        Assert.Equal(LookerScript.LookState.Turning, looker.GetLookState());
        // The vision square is on the Bully layer only while looking, and only then is it red at
        // half alpha.
        Assert.NotEqual(bully, square.layer);
        Play.Frames(80);
        Assert.Equal(LookerScript.LookState.Looking, looker.GetLookState());
        Assert.Equal(bully, square.layer);
        Assert.Equal(new Color(1, 0, 0, 0.5f), square.GetComponent<SpriteRenderer>().color);
        Assert.True(Play.Find<Animator>("Looker").GetBool("looking"));
        Play.Frames(120);
        Assert.Equal(LookerScript.LookState.NotLooking, looker.GetLookState());
        Assert.NotEqual(bully, square.layer);
    }

    [Fact]
    public void SpeakerBubbleGrowsAndShrinksThenTheTextStaysWhileAChildStays()
    {
        Play.Level();
        // With the girl at 4, the bubble is scaled above 1.3 and shown 12 frames in, with no text
        // yet. At 312 frames it is back to scale 1, the text is set, the speaker is on and the
        // button is shown.
        Play.Place("GirlObject", 4);
        Play.Frames(12);
        Transform bubble = Play.Find<Transform>("SpeechBubble");
        Assert.True(bubble.localScale.x > 1.3f && bubble.GetComponent<SpriteRenderer>().enabled);
        Assert.Equal(string.Empty, Play.Find<TextMesh>("Speech").text);
        Play.Frames(300);
        Assert.Equal(1, bubble.localScale.x, 3);
        Assert.Equal("Get past the bullies to the teacher!", Play.Find<TextMesh>("Speech").text);
        Assert.True(Play.Find<Animator>("Speaker").GetBool("on") && Play.Find<SpriteRenderer>("SpeechButton").enabled);
        // At 2 the girl is still near, and the text stays for 245 more frames. Within 10 more it
        // is cleared and the speaker is off.
        Play.Place("GirlObject", 2);
        Play.Frames(245);
        Assert.NotEqual(string.Empty, Play.Find<TextMesh>("Speech").text);
        Play.Frames(10);
        Assert.Equal(string.Empty, Play.Find<TextMesh>("Speech").text);
        Assert.False(Play.Find<Animator>("Speaker").GetBool("on"));
    }

    [Fact]
    public void FacingFlipsTheSpriteAndTheAnimatorFollowsMovingAndAir()
    {
        Play.Level();
        Animator boy = Boy.GetComponent<Animator>();
        // The boy starts with scale x -1. Three frames with the axis at -1 flip it to 1 and set
        // moving.
        Assert.Equal(-1, Boy.localScale.x);
        Play.Run("axis Horizontal Boy -1");
        Play.Frames(3);
        Assert.Equal(1, Boy.localScale.x);
        Assert.True(boy.GetBool("moving"));
        // Setting the axis to 0 clears moving within two frames, and a girl jump sets her
        // animator's airbourne flag.
        Play.Run("axis Horizontal Boy 0", "tap A Button Girl");
        Play.Frames(2);
        Assert.False(boy.GetBool("moving"));
        Assert.True(Girl.GetComponent<Animator>().GetBool("airbourne"));
    }

    [Fact]
    public void SwitchCharactersPutsTheCameraOnOneChildThenTheOtherAtMostOnceACooldown()
    {
        Play.Level();
        // The follow controller is off, so the camera's position comes only from its parent.
        View.GetComponent<CameraController>().enabled = false;
        // The switcher is added to the Game object at run time, and after one frame the camera is
        // parented to the boy.
        SwitchCharactersScript switcher = GameObject.Find("Game").AddComponent<SwitchCharactersScript>();
        Play.Frames(1);
        Assert.Same(Boy, View.transform.parent);
        // 11 frames left take the boy to -1, and the camera, as his child, is at (-1, 0.8, -10).
        Play.Hold("Horizontal Boy", -1, 11);
        Assert.Equal(new Vector3(-1, 0.8f, -10), View.transform.position);
        // A switch moves the camera onto the girl at (2, 0.8, -10). An immediate second switch is
        // refused and the camera stays with her, but after 51 frames a switch goes back to the
        // boy.
        switcher.SwitchCharacters();
        Assert.Equal(new Vector3(2, 0.8f, -10), View.transform.position);
        switcher.SwitchCharacters();
        Assert.Same(Girl, View.transform.parent);
        Play.Frames(51);
        switcher.SwitchCharacters();
        Assert.Same(Boy, View.transform.parent);
    }
}

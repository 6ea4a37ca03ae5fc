/*
 * Checks the main menu, level select, credits and older button menus. The tests drive keys, axis
 * pushes and mouse clicks through Play, then read option visibility, text colours, GUI draws,
 * printed music calls and Application.loadedLevel. Level select tests set up completed levels
 * through Play.Start and compare the level name and picture shown.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class MainMenuTests
{
    static TextMesh Option(string name) { return Play.Find<TextMesh>(name); }

    /// <summary>
    /// An option counts as highlighted when its text colour has no blue.
    /// </summary>
    static bool Highlighted(string name) { return Option(name).color.b == 0; }

    /// <summary>Opens the options, moves the highlight down a number of times and chooses.</summary>
    static void Choose(int downs)
    {
        // Each call reloads scene 0, starting from the prompt. Return opens the options, each push
        // moves one option down and A picks. Choose(0) loads scene 1, Choose(2) loads scene 2 and
        // Choose(3) quits.
        Play.Start(0);
        Play.Run("tap Return");
        for (int i = 0; i < downs; i++)
            Play.Push("Vertical", -1);
        Play.Run("tap A");
    }

    [Fact]
    public void PromptBlinksThenOptionsMoveShowControlsAndLoadScenes()
    {
        Play.Start(0);
        // The prompt is hidden at 55 frames and shown again by 80, and the music play message
        // appears exactly twice by then.
        Play.Frames(55);
        Assert.False(Option("PressA").enabled);
        Play.Frames(25);
        Assert.True(Option("PressA").enabled);
        Assert.Equal(2, Play.Printed.Count(p => p == "MusicController play music"));

        Play.Run("tap Return");
        Assert.True(Option("Play").enabled && Highlighted("Play"));
        Play.Push("Vertical", -1);
        Assert.True(Highlighted("Controls") && !Highlighted("Play"));
        // Return on Controls draws the controls label at (160, 45, 960, 540) and hides the
        // options.
        Play.Run("tap Return");
        Assert.Contains("label (160, 45, 960, 540) controls", Host.Drawn);
        Assert.False(Option("Play").enabled);
        // While the controls are up, a down push is ignored and Return closes them. No scene
        // loads, and the options come back with Controls still highlighted.
        Play.Push("Vertical", -1);
        Play.Run("tap Return");
        Assert.Equal(0, Application.loadedLevel);
        Assert.True(Option("Play").enabled && Highlighted("Controls"));
        // Escape also closes the controls: after opening and escaping, no label is drawn.
        Play.Run("tap Return", "tap Escape");
        Assert.DoesNotContain(Host.Drawn, d => d.StartsWith("label"));
        Assert.True(Option("Play").enabled);

        Choose(0);
        Assert.Equal(1, Application.loadedLevel);
        Choose(2);
        Assert.Equal(2, Application.loadedLevel);
        Choose(3);
        Assert.True(Host.HasQuit);
    }

    [Fact]
    public void HighlightWrapsBothWaysAndEscapeGoesBackToThePrompt()
    {
        Play.Start(0);
        Play.Run("tap Return");
        // Up from the first option wraps to Quit, and down from Quit wraps to Play. Escape hides
        // the options and shows the prompt again.
        Play.Push("Vertical", 1);
        Assert.True(Highlighted("Quit"));
        Play.Push("Vertical", -1);
        Assert.True(Highlighted("Play"));
        Play.Run("tap Escape");
        Assert.True(Option("PressA").enabled);
        Assert.False(Option("Play").enabled);
    }
}

public class LevelSelectTests
{
    /// <summary>
    /// Name and picture are joined into one string so that one assert checks both.
    /// </summary>
    static string Shown()
    {
        return Play.Find<TextMesh>("LevelName").text + " / " + Play.Find<SpriteRenderer>("LevelPicture").sprite.name;
    }

    [Fact]
    public void OpensOnTheNewestUnlockedLevelStepsLoadsAndGoesBack()
    {
        // With level 3 completed on top of 0 to 2, the list opens on Level 1. The girl's axis
        // steps left to Tutorial, and the boy's axis steps right back to Level 1. Return then
        // loads scene 4 with the music stopped.
        Play.Start(1, 3);
        Play.Frames(1);
        Assert.Equal("Level 1 / Level 1 picture", Shown());
        Play.Push("Horizontal Girl", -1);
        Assert.Equal("Tutorial / Tutorial picture", Shown());
        Play.Push("Horizontal Boy", 1);
        Play.Run("tap Return");
        Assert.Contains("MusicController stop", Play.Printed);
        Assert.Equal(4, Application.loadedLevel);

        Play.Start(1);
        // Escape from level select loads the main menu, scene 0.
        Play.Run("tap Escape");
        Assert.Equal(0, Application.loadedLevel);
    }

    [Fact]
    public void WrapsAtBothEndsClearsAndUnlocksAll()
    {
        // With 3 and 4 completed, the list ends at Level 2: right wraps to Tutorial and left wraps
        // back again.
        Play.Start(1, 3, 4);
        Play.Frames(1);
        Play.Push("Horizontal Boy", 1);
        Assert.StartsWith("Tutorial", Shown());
        Play.Push("Horizontal Boy", -1);
        Assert.StartsWith("Level 2", Shown());

        // E unlocks every level and jumps to Level 4, the last one, from which right wraps to
        // Tutorial.
        Play.Run("tap E");
        Assert.StartsWith("Level 4", Shown());
        Play.Push("Horizontal Boy", 1);
        Assert.StartsWith("Tutorial", Shown());

        // C clears the save, leaving only Tutorial. Right stays on it, and the completed levels
        // are back to 0, 1 and 2.
        Play.Run("tap C");
        Assert.StartsWith("Tutorial", Shown());
        Play.Push("Horizontal Boy", 1);
        Assert.StartsWith("Tutorial", Shown());
        Assert.Equal(new[] { 0, 1, 2 }, SaveGameManager.GetCompletedLevels());
    }
}

public class CreditsAndOlderMenuTests
{
    [Fact]
    public void CreditsScrollAwayThenTheMenuLoadsOrEscapeReturnsAtOnce()
    {
        Play.Start(2);
        Play.Frames(300);
        Assert.Equal(2, Application.loadedLevel);
        Assert.True(Play.Find<TextMesh>("Credits line 3").transform.position.y > -3);
        Play.Frames(300);
        Assert.Equal(0, Application.loadedLevel);
        Assert.Contains("MusicController stop", Play.Printed);

        Play.Start(2);
        Play.Run("tap Escape");
        Assert.Equal(0, Application.loadedLevel);
    }

    /// <summary>
    /// Each row gives a scene, a click point in screen pixels and the scene the click should load.
    /// In scene 1 the four buttons at y 410 are 100 pixels apart and load scenes 4 to 7.
    /// </summary>
    [Theory]
    [InlineData(0, 640, 440, 1)]
    [InlineData(1, 640, 230, 3)]
    [InlineData(1, 490, 410, 4)]
    [InlineData(1, 590, 410, 5)]
    [InlineData(1, 690, 410, 6)]
    [InlineData(1, 790, 410, 7)]
    [InlineData(2, 640, 440, 0)]
    public void OlderMenuButtonsLoadTheirScenesByName(int scene, int x, int y, int loaded)
    {
        Play.Start(scene);
        Play.Frames(1);
        Play.Run("click " + x + " " + y);
        Play.Frames(1);
        Assert.Equal(loaded, Application.loadedLevel);
    }

    [Fact]
    public void PickYourLevelFillsTheScreenAndStartMenuUsesItsSkin()
    {
        Play.Start(1);
        Play.Frames(1);
        // The inset is a 1280 by 720 rect centred on the origin.
        Assert.Equal(new Rect(-640, -360, 1280, 720), Play.Find<GUITexture>("PickYourLevel").pixelInset);

        Play.Start(0);
        // A skin set on the start menu becomes GUI.skin after one frame.
        GUISkin skin = new GUISkin();
        Play.Find<StartMenuScript>("StartMenu").customSkin = skin;
        Play.Frames(1);
        Assert.Same(skin, GUI.skin);
    }

    [Fact]
    public void TextShadowIsABlackCopyOffsetBehindAndTheBackdropIsTwiceTheScreen()
    {
        Play.Start(2);
        Play.Frames(1);
        TextMesh line = Play.Find<TextMesh>("Credits line 1");
        // The shadow is a clone with "(Clone)" in its name, black, with the same text. It sits
        // -0.2 in x and y and 1 further in z, and has no TextMeshScript.
        TextMesh shadow = Play.Find<TextMesh>("Credits line 1(Clone)");
        Assert.Equal(new Color(0, 0, 0), shadow.color);
        Assert.Equal("Boy and Girl", shadow.text);
        Assert.Equal(line.transform.position + new Vector3(-0.2f, -0.2f, 1), shadow.transform.position);
        Assert.Null(shadow.GetComponent<TextMeshScript>());

        Play.Start(0);
        Transform backdrop = GameObject.Find("Backdrop").transform;
        // Expected scales: y is 10/3 × 2 = 6.667 and x is 10 × 16/9 / 4 × 2 = 8.889.
        Assert.Equal(10f / 3 * 2, backdrop.localScale.y, 3);
        Assert.Equal(10f * 16 / 9 / 4 * 2, backdrop.localScale.x, 3);
    }
}

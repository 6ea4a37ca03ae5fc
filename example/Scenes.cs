using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The build's scene list and, for each scene, the objects and field values that the scripts look
/// up, as Unity's scene files would hold them. Art is a blank placeholder of a size.
/// </summary>
public static partial class Scenes
{
    public static void Register()
    {
        // The list order gives the scene index. Program loads index 0 first, and the five levels
        // are 3 to 7, which matches offsetLevels and the five level names in LevelSelection.
        Host.SetScenes(
            Scene("StartMenu", StartMenu),
            Scene("LevelSelection", LevelSelection),
            Scene("Credits", Credits),
            Scene("Tutorial_Level", () => Level(GoalScript.TeacherType.Standing)),
            Scene("Level1_Remake", () => Level(GoalScript.TeacherType.Sitting)),
            Scene("Level2_Remake", () => Level(GoalScript.TeacherType.Standing)),
            Scene("Level_4", () => Level(GoalScript.TeacherType.Sitting)),
            Scene("Level_5", () => Level(GoalScript.TeacherType.Standing)));
    }

    static KeyValuePair<string, Action> Scene(string name, Action build) { return new KeyValuePair<string, Action>(name, build); }

    static void StartMenu()
    {
        MainCamera(0, 0, 5);
        Music();
        // Order −10 keeps it behind the menu's other sprites, which use order 0.
        Sprite("Backdrop", 0, 0, 4, 3, -10).AddComponent<ExpandSpriteToScreen>();
        MainMenuScript menu = new GameObject("MainMenu").AddComponent<MainMenuScript>();
        menu.grayBox = Sprite("GrayBox", 0, -1, 6, 5).GetComponent<SpriteRenderer>();
        menu.pressA = Text("PressA", 0, -2, "Press");
        menu.play = Text("Play", 0, 0, "Play");
        menu.controls = Text("Controls", 0, -1, "Controls");
        menu.credits = Text("Credits", 0, -2, "Credits");
        menu.quit = Text("Quit", 0, -3, "Quit");
        menu.controlsTexture = new Texture { name = "controls" };
        menu.AButton = Sprite("AButton", -1.5f, -2, 0.5f, 0.5f).GetComponent<SpriteRenderer>();
        menu.EnterButton = Sprite("EnterButton", 1.5f, -2, 0.5f, 0.5f).GetComponent<SpriteRenderer>();
        new GameObject("StartMenu").AddComponent<StartMenuScript>();
    }

    static void LevelSelection()
    {
        MainCamera(0, 0, 5);
        Music();
        LevelSelectScript select = new GameObject("LevelSelect").AddComponent<LevelSelectScript>();
        select.levelText = Text("LevelName", 0, -3, string.Empty);
        // This is the first level's scene index; see Register.
        select.offsetLevels = 3;
        select.displayedLevel = Sprite("LevelPicture", 0, 1, 8, 4.5f).GetComponent<SpriteRenderer>();
        // One name per level scene, in scene order.
        select.levelNames = new[] { "Tutorial", "Level 1", "Level 2", "Level 3", "Level 4" };
        select.levelSprites = Array.ConvertAll(select.levelNames, name => new Sprite(name + " picture", 8, 4.5f));
        GameObject pick = new GameObject("PickYourLevel");
        pick.AddComponent<GUITexture>();
        pick.AddComponent<PickYourLevel>();
    }

    static void Credits()
    {
        MainCamera(0, 0, 5);
        Music();
        new GameObject("Credits").AddComponent<CreditsScript>();
        string[] lines = { "Boy and Girl", "Made by the team", "Thanks for playing" };
        for (int i = 0; i < lines.Length; i++)
            Text("Credits line " + (i + 1), 0, -6 - 1.5f * i, lines[i]).gameObject.AddComponent<CreditsObject>();
        // Runs after the loop, because the loop creates the object it finds.
        GameObject.Find("Credits line 1").AddComponent<TextMeshScript>();
        new GameObject("Restart").AddComponent<RestartToStartScript>();
    }

    static Camera MainCamera(float x, float y, float size)
    {
        // Camera.main looks for the MainCamera tag. z −10 puts the camera in front of the sprites
        // at z 0.
        GameObject cameraObject = new GameObject("Main Camera") { tag = "MainCamera" };
        cameraObject.transform.position = new Vector3(x, y, -10);
        Camera camera = cameraObject.AddComponent<Camera>();
        camera.orthographicSize = size;
        return camera;
    }

    static void Music()
    {
        GameObject music = new GameObject("MusicController");
        music.AddComponent<AudioSource>().clip = new AudioClip { name = "music" };
        music.AddComponent<MusicController>();
    }

    static GameObject Sprite(string name, float x, float y, float width, float height, int order = 0)
    {
        GameObject shown = new GameObject(name);
        shown.transform.position = new Vector3(x, y, 0);
        SpriteRenderer renderer = shown.AddComponent<SpriteRenderer>();
        renderer.sprite = new Sprite(name, width, height);
        renderer.sortingOrder = order;
        return shown;
    }

    static TextMesh Text(string name, float x, float y, string text)
    {
        GameObject shown = new GameObject(name);
        shown.transform.position = new Vector3(x, y, 0);
        TextMesh mesh = shown.AddComponent<TextMesh>();
        mesh.text = text;
        return mesh;
    }
}

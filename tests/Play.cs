using System.Collections.Generic;
using System.IO;
using UnityEngine;

/// <summary>Runs the example's scenes with typed-style commands, for the tests.</summary>
public static class Play
{
    public static readonly List<string> Printed = new List<string>();

    /// <summary>Loads a scene with a new save folder holding the given completed levels.</summary>
    public static void Start(int scene, params int[] completed)
    {
        foreach (string axis in new[] { "Horizontal Boy", "Horizontal Girl", "Vertical" })
            Host.SetAxis(axis, 0);
        Printed.Clear();
        Host.Print = Printed.Add;
        Scenes.Register();
        Application.persistentDataPath = Directory.CreateTempSubdirectory().FullName;
        SaveGameManager.Init();
        foreach (int level in completed)
            SaveGameManager.SaveCompletedLevel(level);
        Time.timeScale = 1;
        Host.Load(scene);
    }

    /// <summary>Loads a level and runs its camera intro, after which the children can move.</summary>
    public static void Level(int scene = 3)
    {
        Start(scene);
        Frames(180);
    }

    /// <summary>Puts an object at a spot (a child stands on the floor at y 0.8).</summary>
    public static Transform Place(string name, float x, float y = 0.8f)
    {
        Transform placed = GameObject.Find(name).transform;
        placed.position = new Vector3(x, y, 0);
        return placed;
    }

    public static void Run(params string[] commands)
    {
        foreach (string command in commands)
            Program.Run(command);
    }

    public static void Frames(int count)
    {
        for (int i = 0; i < count; i++)
            Host.Frame();
    }

    /// <summary>Holds an axis for some frames, then sets it back to zero.</summary>
    public static void Hold(string axis, int value, int frames)
    {
        Run("axis " + axis + " " + value);
        Frames(frames);
        Run("axis " + axis + " 0");
    }

    /// <summary>One push of an axis: a frame at the value, then a frame at zero.</summary>
    public static void Push(string axis, int value)
    {
        Hold(axis, value, 1);
        Frames(1);
    }

    public static T Find<T>(string name) where T : Component
    {
        return GameObject.Find(name).GetComponent<T>();
    }
}

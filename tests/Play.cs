using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>Runs the game as the example does, for the tests.</summary>
public static class Play
{
    public static void Register()
    {
        string[] names = { "StartMenu", "LevelSelection", "Credits", "Tutorial_Level", "Level1_Remake", "Level2_Remake", "Level_4", "Level_5" };
        Host.SetScenes(names.Select(n => new KeyValuePair<string, Action>(n, () => { })).ToArray());
    }
}

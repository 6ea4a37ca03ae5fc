/*
 * Checks the save file, the state machine and the input lock directly, without running scene
 * frames. The assembly attribute turns off parallel runs because tests share static state such as
 * Play.Printed, PlayerInputState and Application's data path. xUnit makes a new instance for each
 * test, so every SaveGameManager test gets its own temporary folder. Each state machine test also
 * gets three fresh states that log their enter, stay and exit actions to one list.
 */
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class SaveGameManagerTests
{
    readonly string saveFile;

    public SaveGameManagerTests()
    {
        Scenes.Register();
        Application.persistentDataPath = Directory.CreateTempSubdirectory().FullName;
        // The save file is BTB.txt in the new folder, and Init runs only after the path has been
        // set.
        saveFile = Path.Combine(Application.persistentDataPath, "BTB.txt");
        SaveGameManager.Init();
    }

    [Fact]
    public void SavedLevelIsWrittenAndReadBackWithBadLinesAsZero()
    {
        SaveGameManager.SaveCompletedLevel(4);
        Assert.Contains("4", File.ReadAllLines(saveFile));

        // A line that is not a number reads as 0, and the menu levels 1 and 2 are added without
        // repeating 0. So the file "level", "6" gives 0, 6, 1, 2.
        File.WriteAllLines(saveFile, new[] { "level", "6" });
        SaveGameManager.Init();
        Assert.Equal(new[] { 0, 6, 1, 2 }, SaveGameManager.GetCompletedLevels());
    }

    [Fact]
    public void MissingFileGivesTheMenusAndIsMadeAtTheNextSave()
    {
        // With no file, scenes 0 to 2 count as completed and 3 is the highest unbeaten. The file
        // only appears at the first save.
        Assert.Equal(new[] { 0, 1, 2 }, SaveGameManager.GetCompletedLevels());
        Assert.Equal(3, SaveGameManager.GetHighestUnbeatenLevel());
        SaveGameManager.SaveCompletedLevel(3);
        Assert.True(File.Exists(saveFile));
    }

    [Fact]
    public void EnableAllThenClear()
    {
        // Enabling all writes 8 lines and the highest unbeaten stops at 7. Clearing empties the
        // file and sets it back to 3.
        SaveGameManager.EnableAllLevels();
        Assert.Equal(8, File.ReadAllLines(saveFile).Length);
        Assert.Equal(7, SaveGameManager.GetHighestUnbeatenLevel());

        SaveGameManager.ClearSavedGame();
        Assert.Equal(string.Empty, File.ReadAllText(saveFile));
        Assert.Equal(3, SaveGameManager.GetHighestUnbeatenLevel());
    }
}

public class StateMachineTests
{
    readonly List<string> done = new List<string>();
    readonly State first = new State();
    readonly State second = new State();
    readonly State third = new State();
    readonly StateMachine machine = new StateMachine();

    public StateMachineTests()
    {
        foreach (var (state, name) in new[] { (first, "first"), (second, "second"), (third, "third") })
        {
            state.EnterActions.Add(() => done.Add("enter " + name));
            state.StayActions.Add(() => done.Add("stay " + name));
            state.ExitActions.Add(() => done.Add("exit " + name));
            machine.AddState(state);
        }
    }

    /// <summary>
    /// Update returns the actions due instead of running them, so the test runs them in the order
    /// returned.
    /// </summary>
    void Update() { machine.Update().ForEach(action => action()); }

    [Fact]
    public void FirstUpdateEntersTheFirstStateAndThenStays()
    {
        // The first update only enters; the second runs the stay action.
        Update();
        Update();
        Assert.Equal(new[] { "enter first", "stay first" }, done);
    }

    [Fact]
    public void FirstTransitionThatFiresWinsWithExitThenEnterAndNoStay()
    {
        bool go = false;
        first.Transitions.Add(new Transition(second, () => go));
        // The third condition is always true, yet exit first is logged from first, so the first
        // update did not check transitions. With go set, the transition added earlier wins.
        first.Transitions.Add(new Transition(third, () => true));
        Update();
        done.Clear();
        go = true;
        Update();
        Assert.Equal(new[] { "exit first", "enter second" }, done);
    }
}

public class PlayerInputStateTests
{
    [Fact]
    public void LockHoldsTheSettersOffUntilEnableAllInput()
    {
        // While locked, the setters have no effect. After EnableAllInput the setters work again,
        // and CanGirlPower reads true even though it was set during the lock.
        PlayerInputState.DisableAllInput(true);
        PlayerInputState.CanBoyMove = true;
        PlayerInputState.CanGirlPower = true;
        Assert.False(PlayerInputState.CanBoyMove || PlayerInputState.CanGirlPower);

        PlayerInputState.EnableAllInput();
        PlayerInputState.CanBoyMove = false;
        Assert.False(PlayerInputState.CanBoyMove);
        Assert.True(PlayerInputState.CanGirlPower);
    }
}

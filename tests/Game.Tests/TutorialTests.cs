/*
 * Plays level 1 from the map and checks how its scripted tutorial handles touches. TypeAt reads
 * the chess type on a named board cell, so the tests can tell whether a drag actually swapped
 * pieces. The checks cover taps made while a tip's line is still typing, a tip hidden by a move,
 * the finger that points at the scripted move, and a board that stays locked until the boss's tip
 * is closed.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class TutorialTests
{
    static ChessType TypeAt(string name) { return Commands.Resolve(name).GetComponent<Chess>().chessType; }

    /// <summary>Level 1 from the map: its scripted start and the boss's opening words.</summary>
    static void ScriptedLevel()
    {
        // Boots, opens level mode, taps level 1 and starts it, stopping as the scripted opening
        // begins.
        World.Play("Boot", "wait 5", "click levelModeBtn", "wait 2", "tap Level_1", "wait 1", "click ReadyGameView/startGame", "wait 1.5");
    }

    [Fact]
    public void TypewriterIgnoresTapsUntilItsLineIsOutThenATapGoesOn()
    {
        ScriptedLevel();
        // A tap a tenth of a second into typing must not skip ahead, so the label is still short.
        World.Run("tap Chess_3_3", "wait 0.1");
        Assert.True(World.Text("LevelHUD/guide1/label").Length < 5);
        World.Run("wait 3");
        string full = World.Text("LevelHUD/guide1/label");
        Assert.True(full.Length > 5);
        // Once the line is fully out, a tap moves on to the second guide, whose text differs.
        World.Run("tap Chess_3_3", "wait 4");
        Assert.NotEqual(full, World.Text("LevelHUD/guide2/label"));
    }

    [Fact]
    public void ATipHiddenByAMoveBeforeItsLineIsOutStopsPlaying()
    {
        ScriptedLevel();
        // The drag lands while a tip's line is still typing; after 4.5 seconds nothing may still
        // be typing.
        World.Run("wait 3", "tap Chess_3_3", "wait 4", "tap Chess_3_3", "wait 1.5", "drag Chess_0_1 Chess_1_1", "wait 4.5");
        Assert.False(GameHUDView.uInstance.IsPlayingGuide()); // the boss's words are out and nothing else types
    }

    [Fact]
    public void FingerShowsTheScriptedMoveOtherTouchesDoNothingAndTheMoveClosesTheTip()
    {
        ScriptedLevel();
        World.Run("wait 3", "tap Chess_3_3", "wait 4", "tap Chess_3_3", "wait 6");
        Assert.True(Commands.Resolve("GameGuide/pointFinger").activeInHierarchy);
        ChessType a = TypeAt("Chess_3_3"), b = TypeAt("Chess_3_4");
        // This drag is not the scripted move, so both cells must keep their types.
        World.Run("drag Chess_3_3 Chess_3_4", "wait 2");
        Assert.Equal(new[] { a, b }, new[] { TypeAt("Chess_3_3"), TypeAt("Chess_3_4") });

        ChessType from = TypeAt("Chess_0_1");
        World.Run("drag Chess_0_1 Chess_1_1", "wait 2");
        // The scripted move did swap: cell 1_1 now holds what 0_1 had, and the finger is gone.
        Assert.Equal(from, TypeAt("Chess_1_1"));
        Assert.DoesNotContain(Engine.AllObjects, g => g.activeInHierarchy && g.name == "pointFinger");

        // The boss's scripted move, then a tip that closes on a click and releases the board.
        World.Run("wait 5");
        ChessType c = TypeAt("Chess_4_3");
        // While the boss's tip is open the board is locked, so this drag leaves 4_3 unchanged.
        World.Run("drag Chess_4_3 Chess_4_4", "wait 2");
        Assert.Equal(c, TypeAt("Chess_4_3"));
        // A tap closes the tip, and the same drag then takes effect.
        World.Run("tap Chess_3_3", "wait 1", "drag Chess_4_3 Chess_4_4", "wait 1");
        Assert.NotEqual(c, TypeAt("Chess_4_3"));
    }
}

/*
 * Drives the editor scenes with World command lists, then checks what they saved by reading it
 * back through DataUtil.LoadEditorData. The level editor's procedure and guide tools write step
 * trees and finger positions, and the map tool writes marker positions. The map test then restarts
 * the engine from Boot to confirm LevelModel reads the saved markers. The tween test reads no file
 * and only samples a piece's position over time.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class EditorToolTests
{
    [Fact]
    public void ProcedureEditorRecordsLayoutTwoMovesAndGuidesThenBackToLevelEditor()
    {
        World.NoScripts();
        World.Start("LevelEditor", World.Script("procedure-editor.txt"));

        Assert.Equal("LevelEditor", Application.loadedLevelName);
        // Single with a predicate throws unless exactly one saved procedure has level 1, so this
        // also checks that no duplicate was written.
        OneLevelProcedure level = DataUtil.LoadEditorData<List<OneLevelProcedure>>("LevelProceduresData.xml").Single(p => p.level == 1);
        Assert.NotEmpty(level.layout);
        // Each step lists every possible move; the played ones carry their refill and what follows.
        OneMoveProcedure first = level.firstStep.Single(m => m.move.fromPos == new Vector2(0, 1) && m.move.toPos == new Vector2(1, 1));
        Assert.Equal(2, first.supplyRun[0].Count);
        OneMoveProcedure second = first.nextStep.Single(m => m.move.fromPos == new Vector2(2, 3) && m.move.toPos == new Vector2(3, 3));
        Assert.True(second.isComplete);
        Assert.Equal(2, DataUtil.LoadEditorData<List<OneGameGuide>>("GameGuideData.xml").Count);
    }

    [Fact]
    public void ProcedureEditorFingerCellClosedUnpickedStaysUnset()
    {
        World.NoScripts();
        // The From picker is opened and closed with no cell tapped, while the To picker gets a tap
        // on container_1_1 between its two clicks.
        World.Start("LevelEditor", "type iptLoadLevel 1", "click btnLoad", "wait 1", "click btnGuide", "wait 3",
            "click AddGuideButton", "click From/ShowButton", "click From/ShowButton",
            "click To/ShowButton", "tap container_1_1/posEditorCover", "click To/ShowButton");
        OneGameGuide guide = DataUtil.LoadEditorData<List<OneGameGuide>>("GameGuideData.xml").Single();
        // -Vector2.one, that is (-1, -1), is what a picker closed without a pick keeps.
        Assert.Equal(-Vector2.one, guide.fromFingerPos);
        Assert.Equal(new Vector2(1, 1), guide.toFingerPos);
    }

    [Fact]
    public void MapToolPlacesMovesAndSavesMarkersThatTheMapReadsBack()
    {
        World.Play("TestLevelMap");
        List<Vector3> loaded = DataUtil.LoadEditorData<List<Vector3>>("LevelPos.xml");
        // Typing 2 later selects this marker, index 1 in the saved list, and the tap on Map_3
        // after ClickToChange moves it.
        Vector3 before = loaded[1];
        World.Run("click ClickToLoad", "tap Map_0", "tap Map_1", "tap Map_2",
            "type TestLevelMap/input 2", "click ClickToChange", "tap Map_3", "click ClickToSave");
        List<Vector3> saved = DataUtil.LoadEditorData<List<Vector3>>("LevelPos.xml");
        // Three taps before the change add three markers, while the tap after it only moves one,
        // so the count grows by exactly three.
        Assert.Equal(loaded.Count + 3, saved.Count);
        Vector3 moved = saved[1];
        Assert.NotEqual(before, moved);

        // The next start (same data folder) reads it back.
        Engine.Reset();
        Engine.LoadScene("Boot");
        Engine.Run(5);
        Assert.Equal(moved, SingletonO<LevelModel>.instance.levelPosData[1]);

        // The selected last level deleted: the next tap places a new marker.
        World.Play("TestLevelMap", "click ClickToLoad", "type TestLevelMap/input " + loaded.Count, "click ClickToChange",
            "click ClickToDelete", "tap Map_0", "click ClickToSave");
        // The saved count equals the loaded count, so the delete and the new marker from the tap
        // on Map_0 cancel out.
        Assert.Equal(loaded.Count, DataUtil.LoadEditorData<List<Vector3>>("LevelPos.xml").Count);
    }

    [Fact]
    public void TweenTestButtonMovesThePiecesAndBack()
    {
        World.Play("TestGroupMove");
        Transform piece = Commands.Resolve("TestChess(Clone)#0").transform;
        float start = piece.localPosition.y;
        World.Run("click btn", "wait 2.5");
        // Within 2.5 s the piece must rise more than 100 units, and 3 s later it must be back at
        // its start to one decimal place.
        Assert.True(piece.localPosition.y > start + 100);
        World.Run("wait 3");
        Assert.Equal(start, piece.localPosition.y, 1);
    }
}

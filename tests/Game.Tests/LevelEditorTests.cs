/*
 * Exercises the level editor by typing into its inputs, selecting popup options and tapping board
 * colliders, then reads the saved XML back through Saved. The checks cover field edits, condition
 * rows with their cell and boss lists, inserting, deleting and swapping levels with renumbering, a
 * separate branch file, and the refusal of a missing level. Count is the baseline for every
 * renumbering check. One test restarts from Boot to show that the game's LevelModel picks up the
 * edited file.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class LevelEditorTests
{
    /// <summary>
    /// Read straight from Data/LevelData.xml under World.Root rather than through
    /// DataUtil.LoadEditorData, so it is the level total the file holds before the editor saves.
    /// </summary>
    static readonly int Count = XMLFileUtil.ReadFromFile<List<StaticLevelVO>>(System.IO.Path.Combine(World.Root, "Data", "LevelData.xml")).Count;

    /// <summary>
    /// Defaults to the main level list; branch tests pass BranchLevelData.xml instead.
    /// </summary>
    static List<StaticLevelVO> Saved(string file = "LevelData.xml") { return DataUtil.LoadEditorData<List<StaticLevelVO>>(file); }

    [Fact]
    public void LoadChangeMovesAndConditionCellsThenSave()
    {
        World.Play("LevelEditor", "type iptLoadLevel 2", "click btnLoad", "type iptMove 25",
            "select PassConditions/1/type 冰块", "click PassConditions/1/select",
            "tap BlockCollider/2_3", "tap BlockCollider/4_5", "tap BlockCollider/4_5",
            "type PassConditions/1/posChooser/count 2", "click btnSave");

        // Index 1 is level 2, because saved levels are numbered from 1 in list order, as the
        // renumbering tests assert.
        StaticLevelVO level = Saved()[1];
        Assert.Equal(25, level.limitMove);
        PassCondition ice = level.passConditions[1];
        Assert.Equal((int)Condition.ICE, ice.type);
        // (4, 5) appears once although its collider was tapped twice, so a repeated tap does not
        // add a duplicate cell.
        Assert.Equal(new[] { new Vector2(2, 3), new Vector2(4, 5) }, ice.poses);

        // The game reads the saved level at its next start.
        Engine.Reset();
        Engine.LoadScene("Boot");
        Engine.Run(5);
        Assert.Equal(25, SingletonO<LevelModel>.instance.staticLevelData[2].limitMove);
    }

    [Fact]
    public void ConditionRowsKeepTheirAllowedTypeAndTheirBosses()
    {
        // A trigger row refuses a score type: it stays a plain trigger, with no score field shown.
        World.Play("LevelEditor", "type iptLoadLevel 2", "click btnLoad", "select PassConditions/0/type 分数");
        Assert.Equal("普通", Commands.Resolve("PassConditions/0/type").GetComponent<UIPopupList>().value);
        // The rejected selection also leaves the score sub-panel of the row's PassConditionCtrl
        // inactive.
        Assert.False(Commands.Resolve("PassConditions/0").GetComponent<PassConditionCtrl>().score.activeSelf);

        World.Run("select PassConditions/1/type Boss", "type PassConditions/1/goBoss/bossId 1203", "click PassConditions/1/goBoss/btnAddBoss", "click btnSave");
        // The boss row is saved with the single pose (1200, 3) after one boss is added with id
        // 1203.
        PassCondition boss = Saved()[1].passConditions[1];
        Assert.Equal((int)Condition.BOSS, boss.type);
        Assert.Equal(new[] { new Vector2(1200, 3) }, boss.poses);
    }

    [Fact]
    public void InsertThenDeleteRenumbersLevels()
    {
        // The level is inserted at position 3 and then given its size, move limit and star scores,
        // and its second pass row is set to a score goal of 500.
        World.Play("LevelEditor", "type iptInsertLevel 3", "click btnInsert", "type iptXNum 7", "type iptYNum 8", "type iptMove 30", "type iptOneStar 10", "type iptTwoStar 20", "type iptThreeStar 30",
            "click btnAddPass", "click btnAddPass", "select PassConditions/1/type 分数", "type PassConditions/1/score/count 500", "click btnSave");
        List<StaticLevelVO> levels = Saved();
        Assert.Equal(Count + 1, levels.Count);
        Assert.Equal(30, levels[2].limitMove);
        // After the insert, numbering must run 1..Count+1 with no gap or repeat.
        Assert.Equal(Enumerable.Range(1, Count + 1), levels.Select(l => l.level));

        World.Run("type iptDeleteLevel 3");
        World.Run("click btnDelete");
        World.Run("click btnSave");
        levels = Saved();
        Assert.Equal(Count, levels.Count);
        // Once level 3 is deleted, index 2 holds the original third level again, whose move limit
        // is 100.
        Assert.Equal(100, levels[2].limitMove);
        Assert.Equal(Enumerable.Range(1, Count), levels.Select(l => l.level));
    }

    [Fact]
    public void ChangeSwapsTwoLevelsOnceAndKeepsTheirNumbers()
    {
        // Level 2 gets 22 moves and is saved, then swapped with level 4 and saved. Loading and
        // saving level 1 afterwards must not repeat the swap, so 22 ends at index 3 and index 1
        // holds 100.
        World.Play("LevelEditor", "type iptLoadLevel 2", "click btnLoad", "type iptMove 22", "click btnSave",
            "type iptLoadLevel 2", "click btnLoad", "type iptChangeLevel 4", "click btnChange", "click btnSave",
            "type iptLoadLevel 1", "click btnLoad", "click btnSave");
        List<StaticLevelVO> levels = Saved();
        Assert.Equal(22, levels[3].limitMove);
        Assert.Equal(100, levels[1].limitMove);
        Assert.Equal(Enumerable.Range(1, Count), levels.Select(l => l.level));

        // With the last level.
        int last = levels[Count - 1].limitMove;
        // The last level is the edge case: level 1 and level Count trade move limits, so index 0
        // gets last and the final index gets 100, with the numbering unchanged.
        World.Run("type iptLoadLevel 1", "click btnLoad", "type iptChangeLevel " + Count, "click btnChange", "click btnSave");
        levels = Saved();
        Assert.Equal(last, levels[0].limitMove);
        Assert.Equal(100, levels[Count - 1].limitMove);
        Assert.Equal(Enumerable.Range(1, Count), levels.Select(l => l.level));
    }

    [Fact]
    public void BranchLevelIsSavedToItsOwnFileAndRenumbered()
    {
        // A new branch numbered 101 is built and saved with btnSaveBranch.
        World.Play("LevelEditor", "click btnBranch", "type iptNewBranch 101", "click btnNewBranch", "type iptXNum 7", "type iptYNum 8",
            "type iptMove 20", "type iptOneStar 10", "type iptTwoStar 20", "type iptThreeStar 30", "click btnAddPass", "click btnAddPass", "select PassConditions/1/type 分数",
            "type PassConditions/1/score/count 500", "click btnSaveBranch");
        StaticLevelVO branch = Saved("BranchLevelData.xml").Single();
        Assert.Equal(101, branch.level);
        Assert.Equal(20, branch.limitMove);
        // The branch goes only to BranchLevelData.xml, so the main file still holds Count levels.
        Assert.Equal(Count, Saved().Count);

        // Renumbering 101 to 102 replaces the entry, since Single would throw if a second one had
        // been added.
        World.Run("select plBranches 101", "type iptChangeBranch 102", "click btnChangeBranch", "click btnSaveBranch");
        Assert.Equal(102, Saved("BranchLevelData.xml").Single().level);
        // A fresh editor start selects branch 102 and must show its saved move limit of 20.
        World.Start("LevelEditor", "click btnBranch", "select plBranches 102");
        Assert.Equal("20", Commands.Resolve("iptMove").GetComponent<UIInput>().value);
    }

    [Fact]
    public void ACellPickerLeftOnDoesNotTakeTheProcedureEditorsTaps()
    {
        // The cell picker of condition row 1 is left on before the guide editor opens. The tap on
        // Chess_3_3 must not be taken by that picker, so BackButton still returns to LevelEditor.
        World.Play("LevelEditor", "type iptLoadLevel 1", "click btnLoad", "select PassConditions/1/type 冰块", "click PassConditions/1/select",
            "click btnGuide", "wait 3", "tap Chess_3_3", "click BackButton", "wait 2");
        Assert.Equal("LevelEditor", Application.loadedLevelName);
    }

    [Fact]
    public void LoadingAMissingLevelIsRefused()
    {
        World.Play("LevelEditor", "type iptLoadLevel 99", "click btnLoad");
        // Level 99 has no entry, so the tip shows and lbLevel falls back to "?".
        Assert.Equal("还没有配置这一关", World.Text("Tips/tip/text"));
        Assert.Equal("?", World.Text("lbLevel"));
    }
}

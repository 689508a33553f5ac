/*
 * Exercises shared utilities directly with inputs chosen to reach particular paths: weighted
 * random picks, a random machine resized by Reset, binary serialization, signal slots, a toggle
 * group and an event dispatcher. Each test builds its own object, and only the toggle test needs a
 * fresh world.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

// The shared utilities that no host run reaches with these inputs, tested directly.
public class UtilityTests
{
    /// <summary>
    /// 200 rolls, each of which must return a value.
    /// </summary>
    static void RollsNeverMiss(YRandom<string> r)
    {
        for (int i = 0; i < 200; i++) Assert.NotNull(r.RandomValue);
    }

    [Fact]
    public void YRandomRollsStayCoveredAfterRemoveAndRepeatedExtras()
    {
        // A fixed seed makes the rolls repeatable from run to run.
        UnityEngine.Random.seed = 1;
        var r = new YRandom<string>();
        r.SetCertain("a", 30f, "b", 20f);
        r.SetExtra("c", "d");
        // Removing a weighted item must still leave every roll landing on something.
        r.Remove("a");
        RollsNeverMiss(r);

        // Adding an item that is already certain as an extra must not break coverage.
        r.SetExtra("b"); // already a certain item
        RollsNeverMiss(r);

        r.SetExtra("e", "c"); // a new extra, then one already set
        RollsNeverMiss(r);
    }

    [Fact]
    public void RandomMachineRefillsAfterAResetToANewSize()
    {
        var m = new RandomMachine<string>(2);
        m.SetProbability("a", 2);
        // After Reset(3), giving b a weight of 3 is expected to make b the only outcome, so
        // nothing set before the reset may remain.
        m.Reset(3);
        m.SetProbability("b", 3);
        Assert.Equal("b", m.RandomValue);
    }

    [Fact]
    public void SerializeUtilBinaryRoundTripKeepsTheObject()
    {
        // 300 is included because it is too large for a single byte.
        var list = new List<int> { 1, 2, 300 };
        Assert.Equal(list, SerializeUtil.BinaryDeserialize<List<int>>(SerializeUtil.BinarySerialize<List<int>>(list)));
    }

    [Fact]
    public void SignalSlotReconnectedAsPersistentStaysAfterAnEmit()
    {
        var signal = new Signal();
        int calls = 0;
        Slot slot = p => calls++;
        signal.Connect(slot, true);
        // Disconnecting and then connecting again without the flag; the slot must still fire on
        // both emits.
        signal.Disconnect(slot);
        signal.Connect(slot);
        signal.Emit();
        signal.Emit();
        Assert.Equal(2, calls);
    }

    [Fact]
    public void YToggleShowsThePressedButtonsGroup()
    {
        World.Fresh();
        var go = new GameObject("toggle");
        // The object is kept inactive so that btns is already set when activation runs the
        // component.
        go.SetActive(false);
        var toggle = go.AddComponent<YToggle>();
        toggle.btns = new[] { new GameObject("b0").AddComponent<UIButton>(), new GameObject("b1").AddComponent<UIButton>() };
        go.SetActive(true);
        GameObject g0 = new GameObject("g0"), g1 = new GameObject("g1");
        toggle.goToggles = new[] { new[] { g0 }, new[] { g1 } };
        // Clicking the second button must show only the second group.
        toggle.btns[1].OnClick();
        Assert.False(g0.activeSelf);
        Assert.True(g1.activeSelf);
    }

    [Fact]
    public void FLEventDispatcherRunsTheNextHandlerWhenOneRemovesItself()
    {
        var dispatcher = new FLEventDispatcher();
        var ran = new List<string>();
        FLEventBase.FLEventHandler first = null;
        // The handler removes itself while it is being dispatched, and the handler after it must
        // still run.
        first = e => { ran.Add("first"); dispatcher.RemoveEventListener("t", first); };
        dispatcher.AddEventListener("t", first);
        dispatcher.AddEventListener("t", e => ran.Add("second"));
        dispatcher.DispatchEvent(new FLEventBase("t"));
        Assert.Equal(new[] { "first", "second" }, ran);
    }
}

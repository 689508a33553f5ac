/*
 * Holds Slot callbacks that Emit calls in connection order with the same parameter array. Slots
 * connected with autoDisconnect are removed after their first emit. The priority argument, 50 by
 * default, is accepted but not used for ordering.
 */
using System.Collections.Generic;
using System.Linq;
using System;
/// <summary>
/// 信号
/// </summary>
public class Signal
{
    protected List<Slot> _calls = new List<Slot>();
    protected List<Slot> _callOnce = new List<Slot>();
    private readonly List<Slot> _toRemove = new List<Slot>();


    public Signal()
    { }

    /// <summary>
    /// 链接
    /// </summary>
    /// <param name="slot"></param>
    /// <param name="priority"></param>
    /// <param name="autoDisconnect"></param>
    public void Connect(Slot slot, int priority, bool autoDisconnect)
    {
        // A slot already connected is ignored, including any new autoDisconnect flag.
        if (_calls.Contains(slot))
        {
            return;
        }
        _calls.Add(slot);
        if (autoDisconnect) _callOnce.Add(slot);
    }

    public void Connect(Slot slot, bool autoDisconnect)
    {
        Connect(slot, 50, autoDisconnect);
    }

    public void Connect(Slot slot, int priority)
    {
        Connect(slot, priority, false);
    }

    public void Connect(Slot slot)
    {
        Connect(slot, 50);
    }

    /// <summary>
    /// 断开
    /// </summary>
    /// <param name="slot"></param>
    /// <returns></returns>
    public bool Disconnect(Slot slot)
    {
        bool result = _calls.Remove(slot);
        // Also clears any pending one-shot mark, so a later reconnect starts fresh.
        _callOnce.Remove(slot);
        return result;
    }

    /// <summary>
    /// 发送
    /// </summary>
    /// <param name="parameters"></param>
    public void Emit(params object[] parameters)
    {
        // One-shot slots are collected in _toRemove and disconnected after the loop, so _calls is
        // not changed while ForEach walks it.
        _calls.ForEach(delegate (Slot slot)
        {
            slot(parameters);
            if (_callOnce.Contains(slot))
            {
                _toRemove.Add(slot);
                _callOnce.Remove(slot);
            }
        });
        _toRemove.ForEach(delegate (Slot slot)
        {
            Disconnect(slot);
        });
        _toRemove.Clear();
        return;
    }

    public bool HasSlot(Slot slot)
    {
        return _calls.Contains(slot);
    }
}

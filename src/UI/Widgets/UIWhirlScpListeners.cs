using System;
using UnityEngine;

/// <summary>What a page's parts ask of the turning: to be told when the screen turns (the layout shown), and when the
/// table comes back after a reconnection (the lobby enters the room again: GameRoomRevert).</summary>
public partial class UIWhirlScp
{
    public enum WhirlDispState
    {
        Horizontal,
        Vertical,
    }

    private Action<WhirlDispState> _onChangeDirection;
    private Action _onReconnect;
    private WhirlDispState _state = WhirlDispState.Horizontal;

    public void SetChangeDirectionMethod(Action<WhirlDispState> onChange)
    {
        _onChangeDirection = onChange;
    }

    public void AddReconnectLinsterner(Action onReconnect)
    {
        if (_onReconnect == null)
        {
            GlobalEventNotify.GetInstance().AddEvent(EventType.GameRoomRevert, OnRoomRevert);
        }
        _onReconnect += onReconnect;
    }

    public void RemoveReconnectLinsterner(Action onReconnect)
    {
        _onReconnect -= onReconnect;
        if (_onReconnect == null && GlobalEventNotify.GetInstanceWithoutCreate() != null)
        {
            GlobalEventNotify.GetInstanceWithoutCreate().RemoveEvent(EventType.GameRoomRevert, OnRoomRevert);
        }
    }

    private void OnRoomRevert(int id, object data)
    {
        if (_onReconnect != null)
        {
            _onReconnect();
        }
    }

    /// <summary>Called from the page's Update each frame.</summary>
    private void UpdateDispState()
    {
        WhirlDispState state = Screen.height > Screen.width ? WhirlDispState.Vertical : WhirlDispState.Horizontal;
        if (state != _state)
        {
            _state = state;
            if (_onChangeDirection != null)
            {
                _onChangeDirection(state);
            }
        }
    }
}

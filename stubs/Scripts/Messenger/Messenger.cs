// Stands in for the public messenger script that EventManager wraps: the Callback delegates,
// MessengerMode and a messenger keyed by event name. Own code, written from the callers.
using System;
using System.Collections.Generic;

public delegate void Callback();
public delegate void Callback<T>(T arg1);
public delegate void Callback<T1, T2>(T1 arg1, T2 arg2);
public delegate void Callback<T1, T2, T3>(T1 arg1, T2 arg2, T3 arg3);

public enum MessengerMode
{
    DONT_REQUIRE_LISTENER,
    REQUIRE_LISTENER,
}

/// <summary>
/// Listeners by event name. Adding a listener whose delegate type differs from the event's throws;
/// a broadcast in REQUIRE_LISTENER mode throws when the event has no listener.
/// </summary>
public class Messenger
{
    private readonly Dictionary<string, Delegate> m_EventTable = new Dictionary<string, Delegate>();

    public void AddListener(string eventType, Callback handler) { Add(eventType, handler); }
    public void AddListener<T>(string eventType, Callback<T> handler) { Add(eventType, handler); }
    public void AddListener<T1, T2>(string eventType, Callback<T1, T2> handler) { Add(eventType, handler); }
    public void AddListener<T1, T2, T3>(string eventType, Callback<T1, T2, T3> handler) { Add(eventType, handler); }

    public void RemoveListener(string eventType, Callback handler) { Remove(eventType, handler); }
    public void RemoveListener<T>(string eventType, Callback<T> handler) { Remove(eventType, handler); }
    public void RemoveListener<T1, T2>(string eventType, Callback<T1, T2> handler) { Remove(eventType, handler); }
    public void RemoveListener<T1, T2, T3>(string eventType, Callback<T1, T2, T3> handler) { Remove(eventType, handler); }

    public void Broadcast(string eventType, MessengerMode mode)
    {
        Callback handler = (Callback)Listeners(eventType, mode);
        if (handler != null)
            handler();
    }

    public void Broadcast<T>(string eventType, T arg1, MessengerMode mode)
    {
        Callback<T> handler = (Callback<T>)Listeners(eventType, mode);
        if (handler != null)
            handler(arg1);
    }

    public void Broadcast<T1, T2>(string eventType, T1 arg1, T2 arg2, MessengerMode mode)
    {
        Callback<T1, T2> handler = (Callback<T1, T2>)Listeners(eventType, mode);
        if (handler != null)
            handler(arg1, arg2);
    }

    public void Broadcast<T1, T2, T3>(string eventType, T1 arg1, T2 arg2, T3 arg3, MessengerMode mode)
    {
        Callback<T1, T2, T3> handler = (Callback<T1, T2, T3>)Listeners(eventType, mode);
        if (handler != null)
            handler(arg1, arg2, arg3);
    }

    private void Add(string eventType, Delegate handler)
    {
        Delegate current;
        m_EventTable.TryGetValue(eventType, out current);
        // A handler of another delegate type makes Delegate.Combine throw ArgumentException. The
        // public script checks this itself and throws its own listener exception instead.
        m_EventTable[eventType] = Delegate.Combine(current, handler);
    }

    private void Remove(string eventType, Delegate handler)
    {
        Delegate current;
        // An unknown event is skipped silently here, whereas the public script throws when asked
        // to remove a listener from an event it doesn't know.
        if (m_EventTable.TryGetValue(eventType, out current))
        {
            current = Delegate.Remove(current, handler);
            if (current == null)
                m_EventTable.Remove(eventType);
            else
                m_EventTable[eventType] = current;
        }
    }

    private Delegate Listeners(string eventType, MessengerMode mode)
    {
        Delegate handler;
        if (!m_EventTable.TryGetValue(eventType, out handler) && mode == MessengerMode.REQUIRE_LISTENER)
            throw new InvalidOperationException("Broadcasting message \"" + eventType + "\" but no listener found.");
        return handler;
    }
}

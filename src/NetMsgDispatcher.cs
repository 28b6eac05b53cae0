using System;
using System.Collections.Generic;
using Protocols;

/// <summary>
/// Hands each received Protocol to the handlers attached for its ID: first those of the logic
/// modules, then those of the UI windows.
/// </summary>
public static class NetMsgDispatcher
{
    static readonly Dictionary<ushort, Action<Protocol>> s_LogicProcessers = new Dictionary<ushort, Action<Protocol>>();
    static readonly Dictionary<ushort, Action<Protocol>> s_UIProcessers = new Dictionary<ushort, Action<Protocol>>();

    /// <summary>
    /// Raised with the ID of each message before its handlers run (ends a NetWaitControl wait).
    /// </summary>
    public static event Action<ushort> OnDispatched;

    public static void DispatchNetMsg(Protocol protocol)
    {
        // The logic modules attach their handlers when LogicManager is made.
        LogicManager logicManager = LogicManager.logicmanager;
        ushort id = protocol.GetID();
        if (OnDispatched != null)
            OnDispatched(id);

        Action<Protocol> processer;
        if (s_LogicProcessers.TryGetValue(id, out processer))
            processer(protocol);
        if (s_UIProcessers.TryGetValue(id, out processer))
            processer(protocol);
    }

    public static void AttachLogicMsgProcesser(ushort id, Action<Protocol> processer)
    {
        Attach(s_LogicProcessers, id, processer);
    }

    public static void ClearLogicMsgProcessers()
    {
        s_LogicProcessers.Clear();
    }

    public static void AttachUIMsgProcessor(ushort id, Action<Protocol> processer)
    {
        Attach(s_UIProcessers, id, processer);
    }

    public static void DetachUIMsgProcessor(ushort id, Action<Protocol> processer)
    {
        Action<Protocol> processers;
        if (s_UIProcessers.TryGetValue(id, out processers))
        {
            processers -= processer;
            if (processers == null)
                s_UIProcessers.Remove(id);
            else
                s_UIProcessers[id] = processers;
        }
    }

    static void Attach(Dictionary<ushort, Action<Protocol>> processers, ushort id, Action<Protocol> processer)
    {
        Action<Protocol> attached;
        processers.TryGetValue(id, out attached);
        processers[id] = attached + processer;
    }
}

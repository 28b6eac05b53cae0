using System;
using Protocols;

/// <summary>
/// Base of the logic singletons. LogicManager calls RegistLogicMsg, where a module attaches its
/// message handlers, and ClearLogicData at logout.
/// </summary>
public class LogicModule
{
    public virtual void RegistLogicMsg()
    {
    }

    public virtual void ClearLogicData()
    {
    }

    public void AttachLogicMsgProcesser(ushort id, Action<Protocol> processer)
    {
        NetMsgDispatcher.AttachLogicMsgProcesser(id, processer);
    }
}

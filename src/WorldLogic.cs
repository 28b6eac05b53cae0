using System.Collections.Generic;
using Protocols;

/// <summary>
/// The world's game lines, from the reply to the line list request sent at login.
/// </summary>
public class WorldLogic : LogicModule
{
    private static WorldLogic s_WorldLogic = null;
    public static WorldLogic worldLogic
    {
        get
        {
            if (s_WorldLogic == null)
            {
                s_WorldLogic = new WorldLogic();
            }
            return s_WorldLogic;
        }
    }

    public List<GameLineInfo> GameLineList = new List<GameLineInfo>();

    public override void RegistLogicMsg()
    {
        AttachLogicMsgProcesser((ushort)ProtoID.CMD_PLAYER_GET_LINE_LIST_RSP, OnGetLineListRsp);
    }

    private void OnGetLineListRsp(Protocol protocol)
    {
        GameLineList = ((PlayerGetLineListRsp)protocol.GetBody()).lines;
    }
}

using Protocols;

/// <summary>
/// Tells the views that the player's attributes changed. LoginLogic, attached before this module,
/// has merged the attribute-change reply when its handler here runs.
/// </summary>
public class PlayerAttrLogic : LogicModule
{
    private static PlayerAttrLogic s_PlayerAttrLogic = null;
    public static PlayerAttrLogic Instance
    {
        get
        {
            if (s_PlayerAttrLogic == null)
            {
                s_PlayerAttrLogic = new PlayerAttrLogic();
            }
            return s_PlayerAttrLogic;
        }
    }

    public override void RegistLogicMsg()
    {
        AttachLogicMsgProcesser((ushort)ProtoID.CMD_PLAYER_CHANGE_ATTR_RSP, OnChangeAttrRsp);
    }

    private void OnChangeAttrRsp(Protocol protocol)
    {
        EventManager.BroadcastL2UEvent("L2U_PlayerAttr_ChangeAttrRsp");
    }
}

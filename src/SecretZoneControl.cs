using Protocols;
using StaticData;
using UnityEngine;

/// <summary>
/// The secret zone panel: asks for the zone's state when shown, and hands the state and the draw
/// replies to its view.
/// </summary>
public class SecretZoneControl : MonoBehaviour
{
    [SerializeField]
    private SecretZoneView m_View;

    void OnEnable()
    {
        NetMsgDispatcher.AttachUIMsgProcessor((ushort)ProtoID.CMD_PLAYER_ACTIVITY_SecretZone_State_Ntf, OnHandleStateNtf);
        NetMsgDispatcher.AttachUIMsgProcessor((ushort)ProtoID.CMD_PLAYER_ACTIVITY_SecretZone_Draw_Rsp, OnHandleDrawRsp);
        PlayerActivitySecretZoneOpenUIReq req = new PlayerActivitySecretZoneOpenUIReq();
        req.activityId = ActivityLogic.Instance.GetActivityData().GetActivityIdByType(ACTIVITY_TYPE.SecretZone);
        ClientNet.SendMessage(req);
    }

    void OnDisable()
    {
        NetMsgDispatcher.DetachUIMsgProcessor((ushort)ProtoID.CMD_PLAYER_ACTIVITY_SecretZone_State_Ntf, OnHandleStateNtf);
        NetMsgDispatcher.DetachUIMsgProcessor((ushort)ProtoID.CMD_PLAYER_ACTIVITY_SecretZone_Draw_Rsp, OnHandleDrawRsp);
    }

    // The close button's (the view's).
    public void OnCloseBtnClick()
    {
        gameObject.SetActive(false);
    }

    // Called once the cards have stopped drawing: the draw item's count has changed.
    public void RefreshView()
    {
        m_View.RefreshItemCountText();
    }

    void OnHandleStateNtf(Protocol netMsg)
    {
        PlayerActivitySecretZoneStateNtf ntf = (PlayerActivitySecretZoneStateNtf)netMsg.GetBody();
        m_View.ShowView(ntf, this);
        m_View.ShowRecords(ntf.records);
        m_View.ShowBigRewards(ntf.bigRewards);
        m_View.ResetTime(ntf.resetTime);
    }

    void OnHandleDrawRsp(Protocol netMsg)
    {
        PlayerActivitySecretZoneDrawRsp rsp = (PlayerActivitySecretZoneDrawRsp)netMsg.GetBody();
        m_View.OnDrawRsp(rsp.cardList, rsp.drawType, rsp.cards);
    }
}

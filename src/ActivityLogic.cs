using Protocols;

/// <summary>
/// Activity messages: keeps the activity list and the online-time gift in ActivityData and tells
/// the activity pages of each notification.
/// </summary>
public class ActivityLogic : LogicModule
{
    private static ActivityLogic s_Instance = null;
    public static ActivityLogic Instance
    {
        get
        {
            if (s_Instance == null)
            {
                s_Instance = new ActivityLogic();
            }
            return s_Instance;
        }
    }

    // Set once the activity centre has made its first-open choice.
    public bool m_HasFirstOpen = false;

    private readonly ActivityData m_ActivityData = new ActivityData();

    public ActivityData GetActivityData()
    {
        return m_ActivityData;
    }

    public override void RegistLogicMsg()
    {
        AttachLogicMsgProcesser((ushort)ProtoID.CMD_PLAYER_ACTIVITY_LIST_STATE_NTF, OnHandleActivityListStateNtf);
        AttachLogicMsgProcesser((ushort)ProtoID.CMD_PLAYER_ACTIVITY_DiscountGiftPackage_State_Ntf, OnHandleDiscountGiftPackageStateNtf);
        AttachLogicMsgProcesser((ushort)ProtoID.CMD_PLAYER_ACTIVITY_ClaimReward_Rsp, OnHandleClaimRewardRsp);
        AttachLogicMsgProcesser((ushort)ProtoID.CMD_PLAYER_ACTIVITY_TotalOnlineGift_STATE_NTF, OnHandleTotalOnlineGiftStateNtf);
        AttachLogicMsgProcesser((ushort)ProtoID.CMD_PLAYER_ACTIVITY_MonthCard_Check_Rsp, OnHandleMonthCardCheckRsp);
        AttachLogicMsgProcesser((ushort)ProtoID.CMD_PLAYER_ACTIVITY_MonthCard_State_Ntf, OnHandleMonthCardStateNtf);
    }

    public bool IsActivityClose(PlayerActivityStatus status)
    {
        return status == null || status.activityStatus == ACTIVITY_STATUS_TYPE.CLOSED;
    }

    public void SendPlayerActivityGetListReq()
    {
        ClientNet.SendMessage(new PlayerActivityGetListReq());
    }

    public void SendPlayerGetOnlineRewardReq(int activityId, int targetId)
    {
        PlayerActivityClaimRewardReq req = new PlayerActivityClaimRewardReq();
        req.activityId = activityId;
        req.targetId = targetId;
        ClientNet.SendMessage(req);
    }

    void OnHandleActivityListStateNtf(Protocol netMsg)
    {
        m_ActivityData.SetActivityList((PlayerActivityListStateNtf)netMsg.GetBody());
        EventManager.BroadcastL2UEvent("L2U_Activity_PlayerActivityListStateNtf");
    }

    void OnHandleDiscountGiftPackageStateNtf(Protocol netMsg)
    {
        EventManager.BroadcastL2UEvent("L2U_PlayerActivityDiscountGiftPackageStateNtf", (PlayerActivityDiscountGiftPackageStateNtf)netMsg.GetBody());
    }

    void OnHandleClaimRewardRsp(Protocol netMsg)
    {
        EventManager.BroadcastL2UEvent("L2U_PlayerActivityClaimRewardRsp", (PlayerActivityClaimRewardRsp)netMsg.GetBody());
    }

    void OnHandleTotalOnlineGiftStateNtf(Protocol netMsg)
    {
        m_ActivityData.TotalOnlineGiftData.SetState((PlayerActivityTotalOnlineGiftStateNtf)netMsg.GetBody());
        EventManager.BroadcastL2UEvent("L2U_PlayerActivityTotalOnlineGiftStateNtf");
    }

    void OnHandleMonthCardCheckRsp(Protocol netMsg)
    {
        EventManager.BroadcastL2UEvent("L2U_PlayerActivityMonthCardCheckRsp");
    }

    void OnHandleMonthCardStateNtf(Protocol netMsg)
    {
        m_ActivityData.MonthCardData = ((PlayerActivityMonthCardStateNtf)netMsg.GetBody()).monthCard;
        EventManager.BroadcastL2UEvent("L2U_PlayerActivityMonthCardStateNtf");
    }
}

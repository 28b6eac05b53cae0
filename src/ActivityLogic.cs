using System;
using System.Collections.Generic;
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
        AttachLogicMsgProcesser((ushort)ProtoID.CMD_PLAYER_ACTIVITY_SevenDayTarget_STATE_NTF, OnHandleSevenDayTargetStateNtf);
        AttachLogicMsgProcesser((ushort)ProtoID.CMD_PLAYER_ACTIVITY_OnlineReward_State_Ntf, OnHandleOnlineRewardStateNtf);
        AttachLogicMsgProcesser((ushort)ProtoID.CMD_PLAYER_ACTIVITY_MonthCard_Check_Rsp, OnHandleMonthCardCheckRsp);
        AttachLogicMsgProcesser((ushort)ProtoID.CMD_PLAYER_ACTIVITY_MonthCard_State_Ntf, OnHandleMonthCardStateNtf);
        AttachLogicMsgProcesser((ushort)ProtoID.CMD_PLAYER_LOVER_DATE_LIST_RSP, OnHandleLoverDateListRsp);
        AttachLogicMsgProcesser((ushort)ProtoID.CMD_PLAYER_DATE_LOVE_VALUE_EXCHANGE_RSP, OnHandleDateLoveValueExchangeRsp);
        AttachLogicMsgProcesser((ushort)ProtoID.CMD_PLAYER_INDIANA_LIST_NTF, OnHandleIndianaListNtf);
        AttachLogicMsgProcesser((ushort)ProtoID.CMD_PLAYER_INDIANA_ITEM_UPDATE, OnHandleIndianaItemUpdate);
        AttachLogicMsgProcesser((ushort)ProtoID.CMD_PLAYER_INDIANA_CODE_BUY_NTF, OnHandleIndianaCodeBuyNtf);
        AttachLogicMsgProcesser((ushort)ProtoID.CMD_PLAYER_INDIANA_OPEN_REWARD_NTF, OnHandleIndianaOpenRewardNtf);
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

    void OnHandleSevenDayTargetStateNtf(Protocol netMsg)
    {
        m_ActivityData.SevenDayTargetStates = ((PlayerActivitySevenDayTargetStateNtf)netMsg.GetBody()).targets;
        EventManager.BroadcastL2UEvent("L2U_PlayerActivitySevenDayTargetStateNtf");
    }

    void OnHandleOnlineRewardStateNtf(Protocol netMsg)
    {
        m_ActivityData.OnlineRewardStates = ((PlayerActivityOnlineRewardStateNtf)netMsg.GetBody()).targets;
        EventManager.BroadcastL2UEvent("L2U_PlayerActivityOnlineRewardStateNtf");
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

    public void SendPlayerLoverDateListReq(int page)
    {
        PlayerLoverDateListReq req = new PlayerLoverDateListReq();
        req.page = page;
        ClientNet.SendMessage(req);
    }

    public void SendPlayerDateLoveValueExchangeReq(int confId)
    {
        PlayerDateLoveValueExchangeReq req = new PlayerDateLoveValueExchangeReq();
        req.confId = confId;
        ClientNet.SendMessage(req);
    }

    void OnHandleLoverDateListRsp(Protocol netMsg)
    {
        EventManager.BroadcastL2UEvent("L2U_PlayerLoverDateListRsp", (PlayerLoverDateListRsp)netMsg.GetBody());
    }

    void OnHandleDateLoveValueExchangeRsp(Protocol netMsg)
    {
        GamePlayer.MainPlayer.PlayerAttr.AttrData.LoveValue = ((PlayerDateLoveValueExchangeRsp)netMsg.GetBody()).loveValue;
        EventManager.BroadcastL2UEvent("L2U_RefreshOwnMoney");
    }

    // The lucky draw: the last entry list (the draw window's uiData), buy notices by entry and
    // arrival time, and prizes won that the draw window has not shown yet.
    public PlayerIndianaListNtf m_IndianaListNtf;
    public Dictionary<int, SortedDictionary<DateTime, IndianaCodeBuyNtf>> m_CodeBuyNtf = new Dictionary<int, SortedDictionary<DateTime, IndianaCodeBuyNtf>>();
    public List<ItemAddInfo> m_LuckTreasureRewardList = new List<ItemAddInfo>();
    public bool m_IndianaRewardable = false;

    public IndianaItem GetIndianaItemByEntryId(int entryId)
    {
        IndianaItem item = null;
        if (m_IndianaListNtf != null)
        {
            m_IndianaListNtf.IndianaList.TryGetValue(entryId, out item);
        }
        return item;
    }

    void OnHandleIndianaListNtf(Protocol netMsg)
    {
        m_IndianaListNtf = (PlayerIndianaListNtf)netMsg.GetBody();
    }

    void OnHandleIndianaItemUpdate(Protocol netMsg)
    {
        IndianaItem item = ((IndianaItemUpdate)netMsg.GetBody()).item;
        if (m_IndianaListNtf != null)
        {
            m_IndianaListNtf.IndianaList[item.entryId] = item;
        }
    }

    void OnHandleIndianaCodeBuyNtf(Protocol netMsg)
    {
        IndianaCodeBuyNtf ntf = (IndianaCodeBuyNtf)netMsg.GetBody();
        if (!m_CodeBuyNtf.ContainsKey(ntf.EntryId))
        {
            m_CodeBuyNtf[ntf.EntryId] = new SortedDictionary<DateTime, IndianaCodeBuyNtf>();
        }
        m_CodeBuyNtf[ntf.EntryId][ServerTime.Instance.CurServerTime] = ntf;
    }

    void OnHandleIndianaOpenRewardNtf(Protocol netMsg)
    {
        m_LuckTreasureRewardList.AddRange(((IndianaOpenRewardNtf)netMsg.GetBody()).rewardList);
    }
}

using System.Collections.Generic;
using Protocols;
using StaticData;

/// <summary>
/// VIP state: the page and fairy the VIP panel opens on, the player's active fairies and, from the
/// server, whether today's daily reward is taken, how the membership's due time stands and the
/// fairies' uses left this week; VIP privileges and where an item drops.
/// </summary>
public class VipLogic : LogicModule
{
    private static VipLogic s_Instance = null;
    public static VipLogic Instance
    {
        get
        {
            if (s_Instance == null)
            {
                s_Instance = new VipLogic();
            }
            return s_Instance;
        }
    }

    public EVipUIActionType ShowAction;
    public EVipSpecialFairy ShowFairyType;
    // Null until the fairy state is known.
    public Dictionary<EVipSpecialFairy, int> VipFairyDic;
    public bool VipGetDailyReward;
    public EVipDueTimeState VipDueTimeState;
    public int left_chest_crit_times;
    public int m_left_add_discount_times;

    public override void RegistLogicMsg()
    {
        AttachLogicMsgProcesser((ushort)ProtoID.CMD_PLAYER_GET_VIPEVERYDAY_REWARD_RSP, OnGetVipEveryDayRewardRsp);
        AttachLogicMsgProcesser((ushort)ProtoID.CMD_PLAYER_CHECK_GET_REWARD_RSP, OnCheckGetRewardRsp);
        AttachLogicMsgProcesser((ushort)ProtoID.CMD_PLAYER_VIP_DUE_TIME_NTF, OnVipDueTimeNtf);
        AttachLogicMsgProcesser((ushort)ProtoID.CMD_PLAYER_GET_SPECIAL_FAIRY_RSP, OnGetSpecialFairyRsp);
    }

    public override void ClearLogicData()
    {
        VipGetDailyReward = false;
        VipDueTimeState = EVipDueTimeState.None;
        left_chest_crit_times = 0;
        m_left_add_discount_times = 0;
        VipFairyDic = null;
    }

    void OnGetVipEveryDayRewardRsp(Protocol netMsg)
    {
        VipGetDailyReward = true;
        EventManager.BroadcastL2UEvent("L2U_Vip_PlayerGetVipEveryDayRewardRsp");
    }

    void OnCheckGetRewardRsp(Protocol netMsg)
    {
        PlayerCheckGetRewardRsp rsp = (PlayerCheckGetRewardRsp)netMsg.GetBody();
        if (rsp.rewardType == EVipRewardType.EveryDay)
        {
            VipGetDailyReward = rsp.hasGet;
        }
        EventManager.BroadcastL2UEvent("L2U_Vip_PlayerCheckGetRewardRsp", rsp.rewardType);
    }

    void OnVipDueTimeNtf(Protocol netMsg)
    {
        VipDueTimeState = ((PlayerVipDueTimeNtf)netMsg.GetBody()).state;
    }

    void OnGetSpecialFairyRsp(Protocol netMsg)
    {
        PlayerGetSpecialFairyRsp rsp = (PlayerGetSpecialFairyRsp)netMsg.GetBody();
        left_chest_crit_times = rsp.left_chest_crit_times;
        m_left_add_discount_times = rsp.left_add_discount_times;
        VipFairyDic = rsp.fairies;
    }

    public List<JewelDropConf> GetJewelDropConfByItemId(int itemId)
    {
        List<JewelDropConf> list = new List<JewelDropConf>();
        foreach (JewelDropConf conf in StaticDataVisitor.Instance.GetDataEnumerator<JewelDropConf>())
        {
            if (conf.ItemId == itemId)
            {
                list.Add(conf);
            }
        }
        return list;
    }

    /// <summary>
    /// The percent taken off a cost at this VIP level; 0 without a privilege row.
    /// </summary>
    public int GetReduceConsumptionByVipLevel(int vipLevel)
    {
        foreach (VipPrivilegeConf conf in StaticDataVisitor.Instance.GetDataEnumerator<VipPrivilegeConf>())
        {
            if (conf.VipLevel == vipLevel)
            {
                return conf.ReduceConsumption;
            }
        }
        return 0;
    }
}

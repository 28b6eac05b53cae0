/*
 * Shows the daily VIP reward panel for one VIP level and lets the player claim it.
 * SetVisible(true) picks the level to show. RefreshDailyRewardInfo then builds the reward item
 * views from static data for that level and the player's sex, and sets the claim button, badge and
 * tip text. The claim button sends a request and starts a network wait. Response events,
 * registered in OnEnable, stop the wait and update the button state. Item views are pooled in a
 * list and reused on every refresh.
 */
using System.Collections.Generic;
using Protocols;
using StaticData;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 大会员奖励界面控件
/// </summary>
public class VipDailyRewardInfo : MonoBehaviour
{
    #region Property and Field
    [SerializeField]
    private GameObject m_RewardPrefab;
    [SerializeField]
    private RectTransform m_ItemContainer;
    [SerializeField]
    private Image m_VipImg;
    [SerializeField]
    private Image m_VipDailyRewardImg;
    [SerializeField]
    private Button m_VipDailyRewardBtn;
    [SerializeField]
    private Text m_OpenVipTipText;
    [SerializeField]
    private Text m_VipDailyRewardBtnText;
    [SerializeField]
    private Text m_TitleText;

    /// <summary>
    /// Keeps the two response listeners from being added twice while enabled or removed twice while
    /// disabled.
    /// </summary>
    private bool m_IsEventsRegistered = false;

    /// <summary>
    /// Level whose rewards and badge are shown. It is capped at 20, and a non-VIP player whose
    /// level is 0 is shown level 1.
    /// </summary>
    private int m_CurShowVipLevel = 0;
    /// <summary>
    /// Pool of item views. It only grows, and entries beyond the current reward count are hidden
    /// rather than destroyed.
    /// </summary>
    private List<VipRewardItem> m_VipDailyRewardItems = new List<VipRewardItem>();
    /// <summary>
    /// Rewards for the shown level and the player's sex. RefreshDaliyRewardItems sets this list and
    /// CheckCreateRewardItem reads it.
    /// </summary>
    private List<GameItemBase> m_Rewards;
    #endregion

    /// <summary>
    /// On show, everything is refreshed before the object is activated. On hide, every pooled item
    /// releases its atlas while staying in the pool for reuse.
    /// </summary>
    public void SetVisible(bool flag)
    {
        if (flag)
        {
            m_TitleText.text = SystemTips.GetTipsContent("Vip_DailyRewardInfoTitle");
            if(GamePlayer.MainPlayer.PlayerAttr.AttrData.IsVip || GamePlayer.MainPlayer.PlayerAttr.AttrData.VipLevel != 0)
            {
                // For example, a player at level 25 is shown level 20, and a player at level 7 is
                // shown level 7.
                m_CurShowVipLevel = GamePlayer.MainPlayer.PlayerAttr.AttrData.VipLevel <= 20 ? GamePlayer.MainPlayer.PlayerAttr.AttrData.VipLevel : 20;
            }
            else
            {
                // A non-VIP player with level 0 previews the level 1 rewards.
                m_CurShowVipLevel = 1;
            }
            RefreshDailyRewardInfo();
        }
        else
        {
            for (int i = 0; i < m_VipDailyRewardItems.Count; i++)
            {
                m_VipDailyRewardItems[i].ReleaseAtlas();
            }
        }

        // Activating the object triggers OnEnable, which registers the response listeners;
        // deactivating it removes them.
        gameObject.SetActive(flag);
    }

    public void OnCloseView()
    {
        SetVisible(false);
        CommonUI.Instance.VipControl.HideUI();
    }

    /// <summary>
    /// No state changes here. The button only updates when the response event reaches
    /// HandleVipEveryDayRewardRsp.
    /// </summary>
    public void OnClickVipDailyRewardBtn()
    {
        var req = new PlayerGetVipEveryDayRewardReq();
        ClientNet.SendMessage(req);
        // The wait is keyed to the response id, and HandleVipEveryDayRewardRsp stops it.
        CommonUI.Instance.NetWaitControl.StartWaiting(ProtoID.CMD_PLAYER_GET_VIPEVERYDAY_REWARD_RSP);
    }

    #region MonoBehaviour
    private void OnEnable()
    {
        if (!m_IsEventsRegistered)
        {
            m_IsEventsRegistered = true;
            EventManager.AddL2UEventListener("L2U_Vip_PlayerGetVipEveryDayRewardRsp", HandleVipEveryDayRewardRsp);
            EventManager.AddL2UEventListener<EVipRewardType>("L2U_Vip_PlayerCheckGetRewardRsp", HandleCheckGetRewardRsp);
        }
    }

    private void OnDisable()
    {
        if (m_IsEventsRegistered)
        {
            m_IsEventsRegistered = false;
            EventManager.RemoveL2UEventListener("L2U_Vip_PlayerGetVipEveryDayRewardRsp", HandleVipEveryDayRewardRsp);
            EventManager.RemoveL2UEventListener<EVipRewardType>("L2U_Vip_PlayerCheckGetRewardRsp", HandleCheckGetRewardRsp);
        }
    }
    #endregion

    #region Private Methond
    /// <summary>
    /// Items are rebuilt first, then the button state, the level badge and the open-VIP tip.
    /// </summary>
    private void RefreshDailyRewardInfo()
    {
        RefreshDaliyRewardItems(m_CurShowVipLevel);
        RefreshGetRewardStatus();
        m_VipImg.sprite = CommonUI.Instance.GetVipSmallSprite(true, m_CurShowVipLevel);
        m_VipImg.SetNativeSize();
        // The tip depends only on IsVip, so a player with a nonzero level who is not currently VIP
        // still sees it.
        if (!GamePlayer.MainPlayer.PlayerAttr.AttrData.IsVip)
        {
            m_OpenVipTipText.text = SystemTips.GetTipsContent("Vip_OpenVipToGetDailyRewardTip");
            m_OpenVipTipText.gameObject.SetActive(true);
        }
        else
        {
            m_OpenVipTipText.gameObject.SetActive(false);
        }
    }

    private void RefreshDaliyRewardItems(int curShowVipLevel)
    {
        // Static data is looked up by the shown level, so only ids from 1 to 20 are requested.
        VIPStaticData vIPStaticData = StaticDataVisitor.Instance.GetDataById<VIPStaticData>(curShowVipLevel);
        // Static data holds separate male and female lists; the player's sex selects one of them.
        m_Rewards = RewardItem.CreateAndFill(vIPStaticData.VipDailyRewardMale, vIPStaticData.VipDailyRewardFemale).GetRewardItems(GamePlayer.MainPlayer.PlayerAttr.AttrData.Sex);
        CheckCreateRewardItem();
    }

    /// <summary>
    /// Makes the pool at least as long as the reward list, then lays the items out. For example,
    /// with 5 pooled and 3 rewards, items 3 and 4 are hidden; with 2 pooled and 4 rewards, 2 new
    /// prefabs are instantiated.
    /// </summary>
    private void CheckCreateRewardItem()
    {
        if (m_VipDailyRewardItems.Count > m_Rewards.Count)
        {
            for (int i = m_Rewards.Count; i < m_VipDailyRewardItems.Count; i++)
            {
                m_VipDailyRewardItems[i].gameObject.SetActive(false);
            }
        }
        else
        {
            int start = m_VipDailyRewardItems.Count;
            for (int i = start; i < m_Rewards.Count; i++)
            {
                var go = GameObject.Instantiate(m_RewardPrefab);
                m_VipDailyRewardItems.Add(go.GetComponent<VipRewardItem>());
            }
        }

        // Each used item is re-parented and its position and scale are reset on every refresh,
        // including items that came from the pool.
        for (int i = 0; i < m_Rewards.Count; ++i)
        {
            var rewardItem = m_VipDailyRewardItems[i];
            rewardItem.gameObject.SetActive(true);
            var rewardTran = rewardItem.gameObject.transform;
            rewardTran.SetParent(m_ItemContainer);
            rewardTran.localPosition = Vector3.zero;
            rewardTran.localScale = Vector3.one;

            // Only the Normal and Resource catalogs call InitItem; items of other catalogs are
            // activated without it.
            if (m_Rewards[i].catalog == EItemCatalogues.Normal)
            {
                var gameNormalItem = m_Rewards[i] as GameNormalItem;
                rewardItem.InitItem(new CommonItemInfo { ItemId = gameNormalItem.ItemId, Count = gameNormalItem.ItemCount, LeftTime = gameNormalItem.ItemDuration }, true, false);
                rewardItem.SetViewVisible(true);
            }
            else if (m_Rewards[i].catalog == EItemCatalogues.Resource)
            {
                var gameResouceItem = m_Rewards[i] as GameResourceItem;
                rewardItem.InitItem(new CommonItemInfo { ItemId = gameResouceItem.ItemId, Count = gameResouceItem.ItemCount, LeftTime = gameResouceItem.ItemDuration }, true, false);
                rewardItem.SetViewVisible(true);
            }
        }
    }

    /// <summary>
    /// Three states. A VIP who has not claimed gets an active button with the claim label. A VIP
    /// who has claimed gets a disabled "have got" button. A non-VIP gets a disabled button with the
    /// claim label, and ButtonScale is off.
    /// </summary>
    private void RefreshGetRewardStatus()
    {
        if(GamePlayer.MainPlayer.PlayerAttr.AttrData.IsVip)
        {
            // VipGetDailyReward being true means today's reward was already claimed.
            m_VipDailyRewardBtn.interactable = !VipLogic.Instance.VipGetDailyReward;
            if (VipLogic.Instance.VipGetDailyReward)
            {
                m_VipDailyRewardBtnText.text = SystemTips.GetTipsContent("All_HaveGet");
                m_VipDailyRewardBtn.gameObject.GetComponent<ButtonScale>().enabled = false;
            }
            else
            {
                m_VipDailyRewardBtnText.text = SystemTips.GetTipsContent("Vip_GetDailyRewardText");
                m_VipDailyRewardBtn.gameObject.GetComponent<ButtonScale>().enabled = true;
            }
        }
        else
        {
            m_VipDailyRewardBtn.interactable = false;
            m_VipDailyRewardBtnText.text = SystemTips.GetTipsContent("Vip_GetDailyRewardText");
            m_VipDailyRewardBtn.gameObject.GetComponent<ButtonScale>().enabled = false;
        }
    }
    #endregion

    #region Response Handle
    private void HandleVipEveryDayRewardRsp()
    {
        CommonUI.Instance.NetWaitControl.StopWaiting();
        RefreshGetRewardStatus();
    }

    /// <summary>
    /// Check responses arrive for several reward types; only EveryDay affects this panel.
    /// </summary>
    private void HandleCheckGetRewardRsp(EVipRewardType vipRewardType)
    {
        if(vipRewardType == EVipRewardType.EveryDay)
        {
            RefreshGetRewardStatus();
        }
    }
    #endregion
}

/*
 * Shows one day's online reward row: a date, a time window, a pooled grid of reward views and a
 * claim button. InitUI must run first, because it stores the config and builds the reward list
 * that RefreshUI and the click handler read. The reward list combines the sex-specific item
 * rewards with any resource rewards, and CheckCreateRewardItem grows, shows or hides pooled
 * ActivityRewardItem views to match it before filling each active one. RefreshUI then sets the
 * time label colour, button state and caption from the given state, and the click handler sends a
 * claim request for this row's activity and id.
 */
using System;
using System.Collections.Generic;
using Protocols;
using StaticData;
using UnityEngine;
using UnityEngine.UI;

/**
 * @brief 登录豪礼下发列表中每一项
 */
public class OnlineDayRewardElem : MonoBehaviour
{
    [SerializeField]
    private Text m_TxtDate;             // 日期显示
    [SerializeField]
    private GameObject m_RewardItemPrefab;       // 显示奖励的预制体
    [SerializeField]
    private RectTransform m_ItemContainer;  // 奖励容器

    [SerializeField]
    private Text m_Time;
    [SerializeField]
    private Text m_ReceiveBtnTxt;           // 领取按钮文本
    [SerializeField]
    private Button m_ReceiveBtn;            // 领取按钮

    //记录当前行对应的开始时间和结束时间等
    public OnlineRewardStaticData m_OnlineRewardStaticData { get; private set; }

    private List<ActivityRewardItem> m_RewardItems = new List<ActivityRewardItem>();
    /// <summary>
    /// Built in InitUI; its count decides how many pooled views are active.
    /// </summary>
    private List<GameItemBase> m_Rewards;

    //当前状态
    private EOnlineRewardState CurState;

    /// <summary>
    /// param data 在线奖励配置
    /// </summary>
    public void InitUI(OnlineRewardStaticData data)
    {
        m_OnlineRewardStaticData = data;
        DateTime time;
        // If BeginTime does not parse, the date label keeps its previous text.
        if (DateTime.TryParse(data.BeginTime, out time))
        {
            string timeStr = SystemTips.GetTipsContent("All_YYYYMMDD", new string[] { time.Year.ToString(), time.Month.ToString(), time.Day.ToString() });
            m_TxtDate.text = timeStr;
        }

        // Items are picked by the main player's sex; the resource list is passed as both sex
        // variants below, so every player gets the same resources.
        m_Rewards = RewardItem.CreateAndFill(data.MaleRewardItem, data.FemaleRewardItem).GetRewardItems(GamePlayer.MainPlayer.PlayerAttr.AttrData.Sex);
        if (data.RewardResource != null)
        {
            m_Rewards.AddRange(RewardItem.CreateAndFill(data.RewardResource, data.RewardResource).GetRewardItems(GamePlayer.MainPlayer.PlayerAttr.AttrData.Sex));
        }

        CheckCreateRewardItem();
    }

    public void RefreshUI(EOnlineRewardState state)
    {
        //设置时间
        DateTime time;
        string timeStr = string.Empty;
        // Only hours are kept: a window that parses to 20:30 through 22:00 shows as "20:00:00 -
        // 22:00:00". An unparsed begin leaves the label empty, and an unparsed end leaves only the
        // start.
        if (DateTime.TryParse(m_OnlineRewardStaticData.BeginTime, out time))
        {
            timeStr = time.Hour + ":00:00";
            if (DateTime.TryParse(m_OnlineRewardStaticData.EndTime, out time))
            {
                timeStr = timeStr + " - " + time.Hour + ":00:00";
            }
        }
        // Stored even for states outside the switch, which leave the labels and button unchanged.
        CurState = state;
        switch (state)
        {
            case EOnlineRewardState.CanNotGetReward:
                m_ReceiveBtn.interactable = false;
                m_Time.text = "<color=white>" + timeStr + "</color>";
                m_ReceiveBtnTxt.text = SystemTips.GetTipsContent("All_Get");
                break;
            case EOnlineRewardState.CanGetReward:
                m_ReceiveBtn.interactable = true;
                // Only the claimable state colours the time green and enables the button.
                m_Time.text = "<color=#00FF00FF>" + timeStr + "</color>";
                m_ReceiveBtnTxt.text = SystemTips.GetTipsContent("All_Get");
                break;
            case EOnlineRewardState.AlreadyGetGetReward:
                m_ReceiveBtn.interactable = false;
                m_Time.text = "<color=white>" + timeStr + "</color>";
                m_ReceiveBtnTxt.text = SystemTips.GetTipsContent("All_HaveGet");
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// 检查奖励UI并创建
    /// </summary>
    private void CheckCreateRewardItem()
    {
        // Item views are pooled. Views for the rewards are shown, extra views are hidden, missing
        // ones are created, and views are never destroyed.
        if (m_RewardItems.Count > m_Rewards.Count)//如果之前创建的剩余 就隐藏
        {
            // Example: 5 pooled views and 3 rewards activate views 0 to 2 and hide views 3 and 4.
            for (int i = 0; i < m_RewardItems.Count; i++)
                m_RewardItems[i].gameObject.SetActive(i < m_Rewards.Count);
        }
        else//如果创建的不够 就创建
        {
            int curRewardCount = m_RewardItems.Count;
            // Example: 2 pooled views and 4 rewards reactivate views 0 and 1 and instantiate two
            // more.
            for (int i = 0; i < m_Rewards.Count; i++)
            {
                if (i < curRewardCount)
                {
                    m_RewardItems[i].gameObject.SetActive(true);
                    continue;
                }
                //创建格子
                GameObject awardItem = Instantiate(m_RewardItemPrefab.gameObject);
                m_RewardItems.Add(awardItem.GetComponent<ActivityRewardItem>());
            }
        }

        //设置
        for (int i = 0; i < m_RewardItems.Count; i++)
        {
            // Only active views are filled. Because the pool is never smaller than the reward
            // list, index i is always valid for m_Rewards.
            if (m_RewardItems[i].gameObject.activeSelf == true)
            {
                var rewardItem = m_RewardItems[i];
                var rewardObj = rewardItem.gameObject;
                
                Transform temptran = rewardObj.transform;
                // Re-parented and reset on every fill, so new and reused views alike end up in the
                // container at unit scale.
                temptran.SetParent(m_ItemContainer);
                temptran.localScale = Vector3.one;
                temptran.localPosition = Vector3.zero;
                // itemInfo is filled here but never passed on. The InitItem calls below build
                // their own info from the reward's type.
                CommonItemInfo itemInfo = new CommonItemInfo();
                #region 数据兼容
                if (m_Rewards[i].GetType() == typeof(Protocols.GameNormalItem))
                {
                    itemInfo.ItemId = ((Protocols.GameNormalItem)m_Rewards[i]).itemId;
                    itemInfo.Count = ((Protocols.GameNormalItem)m_Rewards[i]).quantity;
                    itemInfo.LeftTime = ((Protocols.GameNormalItem)m_Rewards[i]).duration;
                }
                else if (m_Rewards[i].GetType() == typeof(Protocols.GameResourceItem))
                {
                    itemInfo.ItemId = ((Protocols.GameResourceItem)m_Rewards[i]).ItemId;
                    itemInfo.Count = ((Protocols.GameResourceItem)m_Rewards[i]).amount;
                }
                #endregion
                // A reward matching neither the normal item type nor the resource catalogue gets
                // no InitItem call here, so the view keeps whatever it showed before.
                if (m_Rewards[i] is Protocols.GameNormalItem)
                {
                    Protocols.GameNormalItem normalItem = (Protocols.GameNormalItem)m_Rewards[i];
                    rewardItem.InitItem(new CommonItemInfo()
                    {
                        ItemId = normalItem.ItemId,
                        Count = normalItem.ItemCount,
                        LeftTime = normalItem.ItemDuration
                    }, false);
                    rewardItem.SetViewVisible(true);
                }
                else if (m_Rewards[i].catalog == Protocols.EItemCatalogues.Resource)
                {
                    Protocols.GameResourceItem resourceItem = (Protocols.GameResourceItem)m_Rewards[i];
                    rewardItem.InitItem(new CommonItemInfo()
                    {
                        ItemId = resourceItem.ItemId,
                        Count = resourceItem.ItemCount,
                        LeftTime = resourceItem.ItemDuration
                    }, false);
                    rewardItem.SetViewVisible(true);
                }
            }
        }
    }

    // 当时间满足领取奖励时点击领取
    public void OnClickReceiveBtn()
    {
        //发送协议
        int activityId = m_OnlineRewardStaticData.ActivityId;
        // The row's Id is the target id; this handler changes no UI, so the button state stays as
        // it is until RefreshUI runs again.
        int targetId = m_OnlineRewardStaticData.Id;
        ActivityLogic.Instance.SendPlayerGetOnlineRewardReq(activityId, targetId);
    }
}

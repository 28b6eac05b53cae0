/*
 * Shows one row of the seven-day target list: a target's title, description, rewards and claim
 * state. RefreshUI(SevenDayTargetConf) stores the config, builds the reward list for the main
 * player's sex plus any resource rewards, then syncs a pool of reward views to that list.
 * RefreshUI(ACTIVITY_TARGET_STATUS_TYPE) sets the status text and enables the claim button only
 * for COMPLETED. OnClickReceiveBtn sends a claim request built from the stored config, so the
 * config overload must have run first. It then starts the network wait keyed on the seven-day
 * target state notification.
 */
using Net;
using Protocols;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ActivityElem7DaysTarget : MonoBehaviour
{
    #region Inspector
    [SerializeField]
    private Text m_Title;
    [SerializeField]
    private Text m_Description;
    [SerializeField]
    private Text m_Status;
    [SerializeField]
    private GameObject m_RewardItemPrefab;
    [SerializeField]
    private RectTransform m_ItemContainer;
    [SerializeField]
    private Button m_ReceiveBtn;
    [SerializeField]
    private Text m_ReceiveBtnTxt; 

    #endregion

    private List<GameItemBase> m_Rewards;
    /// <summary>
    /// Pooled reward views. They only grow, and surplus views are hidden rather than destroyed.
    /// </summary>
    private readonly List<ActivityRewardItem> m_RewardItems = new List<ActivityRewardItem>();
    #region property

    /// <summary>
    /// Set by RefreshUI(SevenDayTargetConf) and read by OnClickReceiveBtn for the activity id and
    /// target id.
    /// </summary>
    public SevenDayTargetConf SevenDayTargetConf { get; private set; }

    /// <summary>
    /// Holds the last status passed to RefreshUI(ACTIVITY_TARGET_STATUS_TYPE).
    /// </summary>
    public ACTIVITY_TARGET_STATUS_TYPE CurType { get; set; }
    #endregion

    public Button GetReceiveBtn()
    {
        return this.m_ReceiveBtn;
    }

    public RectTransform GetDesc()
    {
        return this.m_Description.gameObject.GetComponent<RectTransform>();
    }
    public void OnClickReceiveBtn()
    {
       Protocols.PlayerActivityClaimRewardReq req = new Protocols.PlayerActivityClaimRewardReq();
        req.activityId = SevenDayTargetConf.ActivityId;
        req.targetId = SevenDayTargetConf.Id;
        ClientNet.SendMessage(req);
        CommonUI.Instance.NetWaitControl.StartWaiting(ProtoID.CMD_PLAYER_ACTIVITY_SevenDayTarget_STATE_NTF);
    }

    public void RefreshUI(ACTIVITY_TARGET_STATUS_TYPE type)
    {
        CurType = type;
        // Statuses outside the four handled cases leave the button and both texts unchanged.
        switch (type)
        {
            case ACTIVITY_TARGET_STATUS_TYPE.UNOPENED:
                m_ReceiveBtn.interactable = false;
                m_Status.text = SystemTips.GetTipsContent("All_NotOpen");
                m_ReceiveBtnTxt.text = SystemTips.GetTipsContent("All_Get");
                break;
            case ACTIVITY_TARGET_STATUS_TYPE.NOTCOMPLETED:
                m_ReceiveBtn.interactable = false;
                m_Status.text = SystemTips.GetTipsContent("All_NotComplete");
                m_ReceiveBtnTxt.text = SystemTips.GetTipsContent("All_Get");
                break;
            case ACTIVITY_TARGET_STATUS_TYPE.COMPLETED:
                m_ReceiveBtn.interactable = true;
                m_Status.text = SystemTips.GetTipsContent("All_Complete");
                m_ReceiveBtnTxt.text = SystemTips.GetTipsContent("All_Get");

                break;
            // CLAIMED is the only case that changes the button label away from All_Get.
            case ACTIVITY_TARGET_STATUS_TYPE.CLAIMED:
                m_ReceiveBtn.interactable = false;
                m_Status.text = SystemTips.GetTipsContent("All_HaveGet");
                m_ReceiveBtnTxt.text = SystemTips.GetTipsContent("All_HaveGet");
                break;
        }
    }

    public void RefreshUI(SevenDayTargetConf data)
    {
        this.SevenDayTargetConf = data;
        this.m_Title.text = data.TargetTitle;
        this.m_Description.text = data.TargetDescription;
       
        // Item rewards come first, and any resource rewards are appended after them, so reward
        // views follow that order.
        m_Rewards = RewardItem.CreateAndFill(data.MaleRewardItem, data.FemaleRewardItem).GetRewardItems(GamePlayer.MainPlayer.PlayerAttr.AttrData.Sex);

        if(data.RewardResource != null)
        {
            // The same resource list fills both arguments of CreateAndFill before the sex-based
            // lookup.
            m_Rewards.AddRange(RewardItem.CreateAndFill(data.RewardResource, data.RewardResource).GetRewardItems(GamePlayer.MainPlayer.PlayerAttr.AttrData.Sex));
        }
     
        CheckCreateRewardItem();
    }

    private void CheckCreateRewardItem()
    {
        // Trace: 4 views and 2 rewards activate views 0 and 1 and hide views 2 and 3. With 1 view
        // and 3 rewards, view 0 is activated and two views are instantiated, and those take their
        // active state from the prefab.
        if (m_RewardItems.Count > m_Rewards.Count)
        {
            for (int i = 0; i < m_Rewards.Count; i++)
            {
                m_RewardItems[i].gameObject.SetActive(true);
            }
            for (int i = m_Rewards.Count; i < m_RewardItems.Count; i++)
            {
                m_RewardItems[i].gameObject.SetActive(false);
            }
        }
        else
        {
            int curRewardCount = m_RewardItems.Count;
            for (int i = 0; i < m_Rewards.Count; i++)
            {
                if (i < curRewardCount)
                {
                    m_RewardItems[i].gameObject.SetActive(true);
                    continue;
                }
                // New views start without a parent; the loop below moves them under
                // m_ItemContainer.
                GameObject itemObj = Instantiate(m_RewardItemPrefab.gameObject);
                m_RewardItems.Add(itemObj.GetComponent<ActivityRewardItem>());
            }
        }
        // Active views line up one to one with m_Rewards by index, because the loops above
        // activate exactly the first m_Rewards.Count views.
        for (int i = 0; i < m_RewardItems.Count; i++)
        {
            if (this.m_RewardItems[i].gameObject.activeSelf)
            {
                var item = m_RewardItems[i];
                var rectTrans = item.gameObject.transform;
                // Reparenting and resetting local position and scale happen on every refresh, for
                // reused views as well as new ones.
                rectTrans.SetParent(m_ItemContainer);
                rectTrans.localPosition = Vector3.zero;
                rectTrans.localScale = Vector3.one;
                CommonItemInfo itemInfo = new CommonItemInfo();
                if (m_Rewards[i].GetType() == typeof(GameNormalItem))
                {
                    itemInfo.ItemId = (m_Rewards[i] as GameNormalItem).itemId;
                    itemInfo.Count = (m_Rewards[i] as GameNormalItem).quantity;
                    itemInfo.LeftTime = (m_Rewards[i] as GameNormalItem).duration;
                }
                else
                    if (m_Rewards[i].GetType() == typeof(GameResourceItem))
                    {
                        itemInfo.ItemId = (m_Rewards[i] as GameResourceItem).ItemId;
                        itemInfo.Count = (m_Rewards[i] as GameResourceItem).amount;
                    }

                // Item rewards of every catalog and Resource rewards are passed to the view.
                if (m_Rewards[i] is GameNormalItem)
                {
                    var normalItem = (GameNormalItem)m_Rewards[i];
                    item.InitItem(new CommonItemInfo
                    {
                        ItemId = normalItem.ItemId,
                        Count = normalItem.ItemCount,
                        LeftTime = normalItem.ItemDuration
                    }, false);
                    item.SetViewVisible(true);
                }
                else if (m_Rewards[i].catalog == EItemCatalogues.Resource)
                {
                    var resourceItem = (GameResourceItem)m_Rewards[i];
                    item.InitItem(new CommonItemInfo
                    {
                        ItemId = resourceItem.ItemId,
                        Count = resourceItem.ItemCount,
                        LeftTime = resourceItem.ItemDuration
                    }, false);
                    item.SetViewVisible(true);
                }

        
            }
        }
    }
}

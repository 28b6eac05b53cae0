/*
 * One row of a fragment exchange list: it shows a reward item, two cost items with owned and
 * needed counts, and the exchanges left, and it sends the exchange request. InitUI must run first,
 * since it stores the conf and the sex-specific reward list that LoadAtlas, the refresh methods
 * and the click handler read. LoadAtlas and ReleaseAtlas show and hide the three item icons.
 * RefreshLeftTimes sets the remaining count from a used count, RemoveExchangeLeftTimes lowers it,
 * and both redraw the button through RefreshExchangeBtn.
 */
using Protocols;
using StaticData;
using UnityEngine;
using UnityEngine.UI;

public class FragmentExchangeElem : MonoBehaviour
{
    [SerializeField]
    private Text m_NeedCount1;

    [SerializeField]
    private Text m_CurrentCount1;

    [SerializeField]
    private Text m_LeftTimes;

    [SerializeField]
    private Text m_RewardItemName;

    [SerializeField]
    private Button m_ExchangeButton;

    [SerializeField]
    private CommonItemBrief m_TargetItem;

    [SerializeField]
    private CommonItemBrief m_NeedItem1;

    [SerializeField]
    private Text m_NeedCount2;

    [SerializeField]
    private Text m_CurrentCount2;

    [SerializeField]
    private CommonItemBrief m_NeedItem2;

    [SerializeField]
    private Text m_ExchangeBtnText;

    /// <summary>
    /// Reward list taken from the male or female reward by the player's sex. Only index 0 is
    /// displayed.
    /// </summary>
    private System.Collections.Generic.List<GameItemBase>  m_TargetItems;

    private GuildBossFragmentExchangedConf m_FragmentExchangedConf;

    /// <summary>
    /// Exchanges remaining. RefreshExchangeBtn enables the button only while this is above 0.
    /// </summary>
    private int m_LeftExchangeTime;

    //奖励的道具静态数据
    private ItemStaticData m_RewardSD;

    public void OnClickExchangeButton()
    {
        // Nothing is sent when InitUI found no static data for the reward.
        if (m_RewardSD != null)
        {
            
            BasicItem item = ItemBagLogic.Instance.GetItem(m_RewardSD.Id);
            // If the bag already holds the reward as an equip with a negative m_nLeftLiveTime, a
            // tip is shown instead of sending the request.
            if (item != null && item.m_nLeftLiveTime < 0 && item.ItemInfo.IsEquip())
            {
                CommonUI.Instance.TipsBox.ShowOKTipsBox(
                        new TipsBoxContent(SystemTips.GetTipsContent("GuildBoss_AlreadyHasForeverEquip"), string.Empty));
            }
            else
            {
                GuildBossPlayeExchangeReq guildBossPlayeExchangeReq = new GuildBossPlayeExchangeReq()
                {
                    roleId = GamePlayer.MainPlayer.PlayerAttr.AttrData.RoleId,
                    Id = m_FragmentExchangedConf.Id
                };

                ClientNet.SendMessage(guildBossPlayeExchangeReq);
            }
        }
    }

    public void InitUI(GuildBossFragmentExchangedConf conf)
    {
        // On a null conf, the previous conf and reward list are kept.
        if(conf == null)
        {
            GlobalFunc.LogError("GoodsExchangeConf is null");
            return;
        }
        m_FragmentExchangedConf = conf;

        m_TargetItems = RewardItem.CreateAndFill(conf.MaleReward, conf.FemaleReward).GetRewardItems(GamePlayer.MainPlayer.PlayerAttr.AttrData.Sex);
        if(m_TargetItems.Count > 0)
        {
            // Exact type comparison, so a subclass of either item type matches neither branch and
            // leaves m_RewardSD unchanged.
            if(m_TargetItems[0].GetType() == typeof(GameNormalItem))
            {
                m_RewardSD = GlobalFunc.GetStaticDataById<ItemStaticData>(((GameNormalItem)m_TargetItems[0]).itemId);
            }
            else if (m_TargetItems[0].GetType() == typeof(GameResourceItem))
            {
                m_RewardSD = GlobalFunc.GetStaticDataById<ItemStaticData>(((GameResourceItem)m_TargetItems[0]).ItemId);
            }

            if (m_RewardSD != null)
            {
                m_RewardItemName.text = m_RewardSD.Name;
            }
            else
            {
                m_RewardItemName.text = string.Empty;
            }
        }
    }

    public void LoadAtlas()
    {
        // One CommonItemInfo is reused for all three icons, with its fields overwritten before
        // each InitItem call. Cost icons get count 0, and their owned and needed numbers appear in
        // the text fields set by RefreshExchangeBtn.
        CommonItemInfo itemInfo = new CommonItemInfo();
        if (m_TargetItems.Count > 0)
        {
            GameItemBase gameItemBase = m_TargetItems[0];
            if (gameItemBase.GetType() == typeof(GameNormalItem))
            {
                itemInfo.ItemId = ((GameNormalItem)gameItemBase).itemId;
                itemInfo.Count = ((GameNormalItem)gameItemBase).quantity;
                itemInfo.LeftTime = ((GameNormalItem)gameItemBase).duration;

            }
            else if (gameItemBase.GetType() == typeof(GameResourceItem))
            {
                itemInfo.ItemId = ((GameResourceItem)gameItemBase).ItemId;
                itemInfo.Count = ((GameResourceItem)gameItemBase).amount;
                // Resource rewards are given a left time of 0.
                itemInfo.LeftTime = 0;

            }
            m_TargetItem.InitItem(itemInfo, true, true);
            m_TargetItem.SetViewVisible(true);
        }

        itemInfo.ItemId = m_FragmentExchangedConf.CostItemId1;
        itemInfo.Count = 0;
        itemInfo.LeftTime = 0;

        m_NeedItem1.InitItem(itemInfo, true, true);
        m_NeedItem1.SetViewVisible(true);

        itemInfo.ItemId = m_FragmentExchangedConf.CostItemId2;
        itemInfo.Count = 0;
        itemInfo.LeftTime = 0;

        m_NeedItem2.InitItem(itemInfo, true, true);
        m_NeedItem2.SetViewVisible(true);
    }

    public void ReleaseAtlas()
    {
        m_TargetItem.SetViewVisible(false);
        m_NeedItem1.SetViewVisible(false);
        m_NeedItem2.SetViewVisible(false);
    }

    public void RefreshLeftTimes(int alreadyExchangedTimes)
    {
        // Clamped at 0. With MaxExchangeTimes 5, 3 used gives 2 and 7 used gives 0.
        m_LeftExchangeTime = Mathf.Max(m_FragmentExchangedConf.MaxExchangeTimes - alreadyExchangedTimes, 0);
        RefreshExchangeBtn();
    }

    public void RemoveExchangeLeftTimes(int exchangeTime)
    {
        // Subtracted without a floor. Any result at or below 0 shows the already-exchanged state.
        m_LeftExchangeTime = m_LeftExchangeTime - exchangeTime;
        RefreshExchangeBtn();
    }

    //更新领取按钮
    public void RefreshExchangeBtn()
    {
        // Owned counts carry a trailing slash so they read as owned/needed beside the need labels.
        m_CurrentCount1.text = ItemBagLogic.Instance.GetItemCount(m_FragmentExchangedConf.CostItemId1) + "/";
        m_NeedCount1.text = m_FragmentExchangedConf.CostItemNum1.ToString();
        m_CurrentCount2.text = ItemBagLogic.Instance.GetItemCount(m_FragmentExchangedConf.CostItemId2) + "/";
        m_NeedCount2.text = m_FragmentExchangedConf.CostItemNum2.ToString();
        m_LeftTimes.text = SystemTips.GetTipsContent("GuildBoss_RemainingNumber") + m_LeftExchangeTime;
        // There are three states: no exchanges left, enough of both cost items, or too few
        // fragments. Only the middle one enables the button.
        if (m_LeftExchangeTime > 0)
        {
            if (ItemBagLogic.Instance.GetItemCount(m_FragmentExchangedConf.CostItemId1) >= m_FragmentExchangedConf.CostItemNum1
            && ItemBagLogic.Instance.GetItemCount(m_FragmentExchangedConf.CostItemId2) >= m_FragmentExchangedConf.CostItemNum2)
            {
                m_ExchangeButton.interactable = true;
                m_ExchangeBtnText.text = SystemTips.GetTipsContent("All_Convertible");
            }
            else
            {
                m_ExchangeButton.interactable = false;
                m_ExchangeBtnText.text = SystemTips.GetTipsContent("GuildBoss_InsufficientDebris");
            }
        }
        else
        {
            m_ExchangeButton.interactable = false;
            m_ExchangeBtnText.text = SystemTips.GetTipsContent("All_AlreadyConvertible");
        }

    }

}

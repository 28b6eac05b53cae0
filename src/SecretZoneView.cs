/*
 * Drives a card-flipping draw panel. ShowView binds the cards, cost items and controller from a
 * state notification. Flipping one card or all unopened cards costs a draw item from the bag. When
 * the player has none, CheckDrawItemCount offers a mall purchase and blocks the draw. Draw
 * requests are sent from here, and OnDrawRsp applies the server's card results and starts the flip
 * animations. The IsDrawing property gates the draw, refresh and close buttons while cards are
 * animating. Separate entry points fill the draw record list, the big reward slots and a
 * once-per-second countdown to the next reset.
 */
using Protocols;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 神秘地带 UI
/// </summary>
public class SecretZoneView : MonoBehaviour
{
    [SerializeField] SecretZoneCardItem[]   m_ItemList;
    [SerializeField] Button                 m_RefreshBtn;
    [SerializeField] Button                 m_DrawBtn;
    [SerializeField] Button                 m_CloseBtn;
    [SerializeField] Text                   m_ItemCountText;
    [SerializeField] CommonItemBase         m_ItemIcon;
    [SerializeField] GameObject             m_RecordPreb;
    [SerializeField] Transform              m_RecordParent;
    [SerializeField] SecretZoneRewardItem[] m_BigRewardList;
    [SerializeField] Text                   m_TipText;
    [SerializeField] Text                   m_RefreshTimeText;
    [SerializeField] Text                   m_DrawAllText;
    [SerializeField] Text                   m_RefreshText;

    /// <summary>
    /// Item spent per flipped card. It is also used to look up the mall goods entry for purchases.
    /// </summary>
    private int                         m_DrawItemId;                       // 抽奖物品id
    private int                         m_RefreshItemId;                    // 重置物品id
    private int                         m_RefreshItemCount;                 // 重置花费物品个数

    private SecretZoneControl   m_SecretZoneCtrl;                   // 控制器

    private List<SecretZoneRecordItem>  m_RecordList;                       // 记录列表

    /// <summary>
    /// The unopened-card count is always recomputed through GetUnopenedItemsCount rather than read
    /// from these fields.
    /// </summary>
    private int                         m_UnOpenCount;                      // 未翻开道具的个数
    /// <summary>
    /// Refreshed from the bag in OnDrawBtnClick and CheckDrawItemCount, and read by the draw
    /// confirm callback to decide how many cards to flip.
    /// </summary>
    private int                         m_HaveItemCount;                    // 包裹中抽奖物品的个数

    public bool IsDrawing                                                   // 是否正在抽奖                        
    {
        get
        {
            return m_IsDrawing;
        }
        set
        {
            m_IsDrawing = value;
            // Drawing all needs at least two unopened cards, so with one card left only a single
            // flip by clicking the card remains.
            m_DrawBtn.interactable = GetUnopenedItemsCount() >= 2 && !value;
            m_RefreshBtn.interactable = !value;
            m_CloseBtn.interactable = !value;
        }
    }
    private bool m_IsDrawing;

    /// <summary>
    /// 显示界面
    /// </summary>
    /// <param name="ntf"></param>
    /// <param name="ctrl"></param>
    public void ShowView(PlayerActivitySecretZoneStateNtf ntf, SecretZoneControl ctrl)
    {
        m_DrawItemId = ntf.SecretZoneItemId;
        m_RefreshItemId = ntf.ResetMoneyType;
        m_RefreshItemCount = ntf.ResetMoneyCount;

        m_SecretZoneCtrl = ctrl;

        m_DrawAllText.text = SystemTips.GetTipsContent("SecretZone_DrawAll");
        m_RefreshText.text = SystemTips.GetTipsContent("SecretZone_Refresh");

        // On a count mismatch the cards are not initialized and the button state is not refreshed,
        // but the tip, icon and panel are still shown.
        if (ntf.cards.Count != m_ItemList.Length)
        {
            GlobalFunc.LogError("Secret zone : Invalid card count !");
        }
        else
        {
            // Each card gets its array position as its index. The single-flip request sends that
            // index back to the server.
            for (ushort i = 0; i < m_ItemList.Length; i++)
            {
                m_ItemList[i].InitItem(i, ntf.cards[i], this);
            }

            RefreshItemCountText();

            RefreshDrawBtnState();
        }

        StaticData.ItemStaticData drawItemData = GlobalFunc.GetStaticDataById<StaticData.ItemStaticData>(m_DrawItemId);
        // A missing static data entry leaves the tip empty instead of formatting it with a name.
        m_TipText.text = drawItemData == null ? string.Empty : SystemTips.GetTipsContent("SecretZoneDrawTip", drawItemData.Name); 

        m_ItemIcon.InitItem(ntf.SecretZoneItemId, true);
        m_ItemIcon.SetViewVisible(true);

        SetViewVisible(true);
    }

    /// <summary>
    /// 显示记录列表
    /// </summary>
    /// <param name="records"></param>
    public void ShowRecords(List<RouletteDrawRecord> records)
    {
        if (m_RecordList == null)
        {
            m_RecordList = new List<SecretZoneRecordItem>();
        }

        // Pooled entries are hidden first, so entries beyond the new record count stay hidden.
        for (int i = 0; i < m_RecordList.Count; i++)
        {
            m_RecordList[i].SetViewVisible(false);
        }

        // Sorts the caller's list in place, newest createTime first.
        records.Sort(delegate (RouletteDrawRecord record1, RouletteDrawRecord record2)
        {
            return record2.createTime.CompareTo(record1.createTime);
        });

        for (int i = 0; i < records.Count; i++)
        {
            // At most 30 records are shown. Record 31 onward is dropped and logged.
            if (i >= 30)
            {
                GlobalFunc.LogError("too much:" + records.Count);
                break;
            }

            SecretZoneRecordItem item;

            if (i < m_RecordList.Count)
            {
                item = m_RecordList[i];
            }
            else
            {
                // New entries are created only when the pool runs out, then kept in m_RecordList
                // for reuse.
                GameObject newRecord = Instantiate(m_RecordPreb);
                newRecord.transform.SetParent(m_RecordParent);
                newRecord.GetComponent<RectTransform>().anchoredPosition3D = Vector3.zero;
                newRecord.transform.localScale = Vector3.one;
                item = newRecord.GetComponent<SecretZoneRecordItem>();
                m_RecordList.Add(item);
            }

            // Moving each entry to the end in loop order makes the on-screen order match the
            // sorted order.
            item.transform.SetAsLastSibling();
            item.InitItem(records[i].roleName, records[i].itemId, records[i].itemCount, records[i].itemDuration);
        }
    }

    /// <summary>
    /// 显示大奖 
    /// </summary>
    /// <param name="rewards"></param>
    public void ShowBigRewards(List<SecretZoneReward> rewards)
    {
        // All slots are hidden first, so slots beyond the reward count stay hidden, and a null
        // list leaves every slot hidden.
        for (int i = 0; i < m_BigRewardList.Length; i++)
        {
            m_BigRewardList[i].SetViewVisible(false);
        }

        if (rewards == null)
        {
            GlobalFunc.LogError("Secret zone : Invalid big reward count!");
            return;
        }
        else
        {
            // Reward i goes into slot i, so each reward needs a slot of its own and the list can
            // be no longer than m_BigRewardList.
            for (int i = 0; i < rewards.Count; i++)
            {
                m_BigRewardList[i].InitItem(new CommonItemInfo() { ItemId = rewards[i].ItemId, Count = rewards[i].ItemCount, LeftTime = rewards[i].ItemDuration }, rewards[i].quality);
                m_BigRewardList[i].SetViewVisible(true);
            }
        }
    }

    /// <summary>
    /// 重置时间
    /// </summary>
    /// <param name="resetTime"></param>
    public void ResetTime(DateTime resetTime)
    {
        // This stops any earlier countdown, along with any other coroutine on this component, so
        // only one countdown updates the label.
        StopAllCoroutines();
        StartCoroutine(RefreshTime(resetTime));
    }

    #region UI事件
    /// <summary>
    /// 点击刷新按钮
    /// </summary>
    public void OnRefreshBtnClick()
    {
        // While cards remain unopened, the confirm box shows m_RefreshItemCount of m_RefreshItemId
        // as the cost. Once all cards are open the box shows no cost. Both confirmations send the
        // same reset request.
        if (GetUnopenedItemsCount() != 0)
        {
            CommonUI.Instance.TipsBox.ShowYesNoTipsBox(
                new TipsBoxContent(
                    SystemTips.GetTipsContent("SecretZonePayRefreshConfirmTip"),
                    string.Empty,
                    new List<CommonItemInfo>()
                    {
                        new CommonItemInfo(){ ItemId = m_RefreshItemId,Count = m_RefreshItemCount}
                    }),
                () => {
                    PlayerActivitySecretZoneResetReq req = new PlayerActivitySecretZoneResetReq();
                    req.activityId = ActivityLogic.Instance.GetActivityData().GetActivityIdByType(StaticData.ACTIVITY_TYPE.SecretZone);
                    ClientNet.SendMessage(req);
                    // The wait control is tied to the reset response id, so the response is what
                    // ends the wait.
                    CommonUI.Instance.NetWaitControl.StartWaiting(ProtoID.CMD_PLAYER_ACTIVITY_SecretZone_Reset_Rsp);
                }
                );
        }
        else
        {
            // 无须消耗钻石刷新
            CommonUI.Instance.TipsBox.ShowYesNoTipsBox(
                new TipsBoxContent(
                    SystemTips.GetTipsContent("SecretZoneFreeRefreshConfirmTip"),
                    string.Empty,
                    null),
                () =>
                {
                    PlayerActivitySecretZoneResetReq req = new PlayerActivitySecretZoneResetReq();
                    req.activityId = ActivityLogic.Instance.GetActivityData().GetActivityIdByType(StaticData.ACTIVITY_TYPE.SecretZone);
                    ClientNet.SendMessage(req);
                    CommonUI.Instance.NetWaitControl.StartWaiting(ProtoID.CMD_PLAYER_ACTIVITY_SecretZone_Reset_Rsp);
                }
                );
        }

    }

    /// <summary>
    /// 点击抽奖按钮
    /// </summary>
    public void OnDrawBtnClick()
    {
        StaticData.ItemStaticData drawItemData = GlobalFunc.GetStaticDataById<StaticData.ItemStaticData>(m_DrawItemId);
        // The bag count is read here to build the prompt. CheckDrawItemCount reads it again on
        // confirm.
        m_HaveItemCount = ItemBagLogic.Instance.GetItemCount((StaticData.EItemType)drawItemData.Type, drawItemData.Id);

        int needCount = 0;
        string tip = null;

        if (m_HaveItemCount > 0)
        {
            // needCount is the smaller of bag count and unopened cards. For example, 3 items and 5
            // unopened cards gives 3, while 7 items and 5 cards gives 5.
            needCount = m_HaveItemCount <= GetUnopenedItemsCount() ? m_HaveItemCount : GetUnopenedItemsCount();
            tip = SystemTips.GetTipsContent("SecretZoneOpenConfirmTip", needCount.ToString());
        }
        else
        {
            // With no items, the prompt shows the cost of every unopened card, and confirming
            // leads to the purchase offer in CheckDrawItemCount.
            needCount = GetUnopenedItemsCount();
            tip = SystemTips.GetTipsContent("SecretZoneOpenAllConfirmTip");
        }

        CommonUI.Instance.TipsBox.ShowYesNoTipsBox(
            new TipsBoxContent(
                tip,
                string.Empty,
                new List<CommonItemInfo>()
                {
                        new CommonItemInfo(){ ItemId = m_DrawItemId,Count = needCount}
                }),
                () =>
                {
                    // This returns true only when the bag holds at least one draw item. Otherwise
                    // a purchase offer opens and nothing is drawn.
                    if (CheckDrawItemCount(GetUnopenedItemsCount()))
                    {
                        int drawType = 0;

                        int itemsLeft = m_HaveItemCount;
                        // Unopened cards are flagged in array order until the items run out. With
                        // 3 items and 5 unopened cards, the first three unopened cards are flagged
                        // and drawType becomes 3.
                        for (int i = 0; i < m_ItemList.Length; i++)
                        {
                            if (!m_ItemList[i].IsOpen && itemsLeft != 0)
                            {
                                m_ItemList[i].IsDrawing = !m_ItemList[i].IsOpen;
                                itemsLeft--;
                                drawType++;
                            }
                        }

                        PlayerActivitySecretZoneDrawReq req = new PlayerActivitySecretZoneDrawReq();
                        req.activityId = ActivityLogic.Instance.GetActivityData().GetActivityIdByType(StaticData.ACTIVITY_TYPE.SecretZone);
                        // drawType carries how many cards were flagged. OnDrawRsp treats any value
                        // above 1 as a multi-card result.
                        req.drawType = drawType;
                        ClientNet.SendMessage(req);
                        CommonUI.Instance.NetWaitControl.StartWaiting(ProtoID.CMD_PLAYER_ACTIVITY_SecretZone_Draw_Rsp);
                    }
                });
    }

    /// <summary>
    /// 点击翻牌按钮
    /// </summary>
    /// <param name="cardItem"></param>
    public void OnCardItemClick(SecretZoneCardItem cardItem)
    {
        if (CheckDrawItemCount(1))
        {
            // Only this card waits for the response, and the request names it through cardIndex.
            cardItem.WaitForRsp = true;

            PlayerActivitySecretZoneDrawReq req = new PlayerActivitySecretZoneDrawReq();
            req.activityId = ActivityLogic.Instance.GetActivityData().GetActivityIdByType(StaticData.ACTIVITY_TYPE.SecretZone);
            req.drawType = 1;
            req.cardIndex = cardItem.Index;
            ClientNet.SendMessage(req);
            CommonUI.Instance.NetWaitControl.StartWaiting(ProtoID.CMD_PLAYER_ACTIVITY_SecretZone_Draw_Rsp);
        }
    }

    /// <summary>
    /// 刷新是否在摇奖中
    /// </summary>
    public void RefreshDrawingStatus()
    {
        // If any card is still marked as drawing, the buttons stay locked and the controller is
        // not asked to refresh.
        for (int i = 0; i < m_ItemList.Length; i++)
        {
            if (m_ItemList[i].IsDrawing)
            {
                IsDrawing = true;    
                return;
            }
        }

        IsDrawing = false;
        m_SecretZoneCtrl.RefreshView();  // 刷新界面 更新面板需求的使用次数
    }

    /// <summary>
    /// 收到抽奖结果
    /// </summary>
    /// <param name="cardList">抽取的卡片</param>
    /// <param name="drawType">翻牌类型</param>
    /// <param name="cards">卡片结果</param>
    public void OnDrawRsp(List<int> cardList, int drawType, List<SecretZoneCard> cards)
    {
        // For a single flip, the card whose Index equals cardList[0] takes cards[0] and animates
        // with no delay.
        if (drawType == 1 && cardList != null && cardList.Count > 0)          // 单次翻卡
        {
            for (int i = 0; i < m_ItemList.Length; i++)
            {
                if (m_ItemList[i].Index == cardList[0])
                {
                    m_ItemList[i].WaitForRsp = false;
                    m_ItemList[i].RefreshItem(cards[0]);
                    m_ItemList[i].PlayAnim(0);
                }
            }
        }
        else if (drawType > 1)
        {
            PlayDrawAllAnim(cardList, cards, drawType);
        }
        else
        {
            // Any other result, such as drawType 0 or an empty card list, clears the waiting and
            // drawing marks on every card so the panel is not left locked.
            for (int i = 0; i < m_ItemList.Length; i++)
            {
                m_ItemList[i].WaitForRsp = false;
                m_ItemList[i].IsDrawing = false;
            }
        }

        // Flips change the unopened count, so the draw-all button's enabled state is recomputed.
        RefreshDrawBtnState();
    }

    #endregion

    /// <summary>
    /// 购买物品
    /// </summary>
    public void AddItemBtn()
    {
        ShoppingCartLogic.Instance.OnQuickBuyItem(m_DrawItemId);
    }

    /// <summary>
    /// 刷新物品数量
    /// </summary>
    public void RefreshItemCountText()
    {
        m_ItemCountText.text = ItemBagLogic.Instance.GetItemCount(m_DrawItemId).ToString();
    }

    #region 内部方法
    private void SetViewVisible(bool flag)
    {
        gameObject.SetActive(flag);
    }

    /// <summary>
    /// 刷新抽奖按钮的显示
    /// </summary>
    private void RefreshDrawBtnState()
    {
        int count = GetUnopenedItemsCount();
        m_DrawBtn.GetComponentInChildren<Text>().text = SystemTips.GetTipsContent("SecretZone_DrawAll");
        // The button is enabled only with two or more unopened cards, matching the IsDrawing
        // setter.
        m_DrawBtn.interactable = count >= 2 ? true : false;
        // Resizes the button image to its sprite's native size.
        m_DrawBtn.GetComponent<Image>().SetNativeSize();
    }

    /// <summary>
    /// 获取未翻牌的卡片个数
    /// </summary>
    private int GetUnopenedItemsCount()
    {
        int i = 0;
        int count = 0;

        for (; i < m_ItemList.Length; i++)
        {
            if (!m_ItemList[i].IsOpen)
            {
                count += 1;
            }
        }

        return count;
    }

    /// <summary>
    /// 检查抽奖物品的数量
    /// </summary>
    /// <param name="count">翻牌的次数</param>
    private bool CheckDrawItemCount(int count)
    {
        StaticData.ItemStaticData drawItemData = GlobalFunc.GetStaticDataById<StaticData.ItemStaticData>(m_DrawItemId);

        MomoGoods good = MomoMallData.Instance.GetMomoGoodByItemId(m_DrawItemId);
        if (drawItemData != null)
        {
            m_HaveItemCount = ItemBagLogic.Instance.GetItemCount((StaticData.EItemType)drawItemData.Type, drawItemData.Id);
            bool haveCount = m_HaveItemCount > 0;

            // The requested count does not matter once at least one item is held. The draw then
            // proceeds and the server decides the result.
            if (haveCount)
            {
                return true;
            }
            else if (m_HaveItemCount == 0)
            {
                // The unit price comes from the first entry of the goods data. The shown total is
                // price times count; for example, a price of 20 for 3 cards shows 60.
                int itemPrice = good.listTimerOrCountData[0].price;
                CommonUI.Instance.TipsBox.ShowYesNoTipsBox(
                    new TipsBoxContent(
                        SystemTips.GetTipsContent(ETipsCode.SecretZone_NeedBuyItem, drawItemData.Name, count.ToString(), (itemPrice * count).ToString()),
                        string.Empty,
                        null),
                    SystemTips.GetTipsContent("Item_BuyNowTip"),
                    delegate ()
                    {
                        // When the coupon balance is at or below the total, a not-enough-coupon
                        // box is shown first, and confirming it sends the same purchase request.
                        if (GamePlayer.MainPlayer.PlayerAttr.AttrData.Coupon <= itemPrice * count)
                        {
                            CommonUI.Instance.TipsBox.ShowYesNoTipsBox(
                                new TipsBoxContent(
                                    SystemTips.GetTipsContent("NotEnoughCoupon"),
                                    string.Empty,
                                    null),
                                () =>
                                {
                                    PlayerBuyMerchandiseReq req2 = new PlayerBuyMerchandiseReq();
                                    List<BuyGoodsItem> goods2 = new List<BuyGoodsItem>();
                                    BuyGoodsItem tmpGood2 = new BuyGoodsItem();
                                    tmpGood2.id = good.Id;
                                    tmpGood2.count = count;
                                    goods2.Add(tmpGood2);
                                    req2.items = goods2;
                                    ClientNet.SendMessage(req2);
                                    CommonUI.Instance.NetWaitControl.StartWaiting(ProtoID.CMD_MALL_PLAYER_BUY_MERCHANDISE_RSP);
                                });
                        }
                        else
                        {
                            PlayerBuyMerchandiseReq req = new PlayerBuyMerchandiseReq();
                            List<BuyGoodsItem> goods = new List<BuyGoodsItem>();
                            BuyGoodsItem tmpGood = new BuyGoodsItem();
                            tmpGood.id = good.Id;
                            tmpGood.count = count;
                            goods.Add(tmpGood);
                            req.items = goods;
                            ClientNet.SendMessage(req);
                            CommonUI.Instance.NetWaitControl.StartWaiting(ProtoID.CMD_MALL_PLAYER_BUY_MERCHANDISE_RSP);
                        }

                    },
                    string.Empty);
            }
        }
        // The purchase path also returns false, so the player must start the draw again after
        // buying. A missing static data entry returns false with no prompt.
        return false;
    }

    /// <summary>
    /// 翻牌动画
    /// </summary>
    private void PlayDrawAllAnim(List<int> cardList, List<SecretZoneCard> cards, int drawType = 0)
    {
        if (cardList != null && drawType != 0)
        {
            // Values in cardList are used directly as positions in m_ItemList, and cards[i] holds
            // the result for cardList[i].
            for (int i = 0; i < cardList.Count; i++)
            {
                // Cards already open are skipped, and drawType caps how many cards are revealed.
                if (!m_ItemList[cardList[i]].IsOpen && drawType > 0)
                {
                    m_ItemList[cardList[i]].WaitForRsp = false;
                    m_ItemList[cardList[i]].RefreshItem(cards[i]);
                    // Animations are staggered 0.08 s apart; for example, the third revealed
                    // position (i = 2) starts 0.16 s after the first.
                    m_ItemList[cardList[i]].PlayAnim(i * 0.08f);
                    drawType--;
                }
            }
        }
    }

    private void OnDisable()
    {
        // Card and icon atlases are released whenever the panel is disabled. ShowView initializes
        // the cards and icon again on the next show.
        for (int i = 0; i < m_ItemList.Length; i++)
        {
            m_ItemList[i].ReleaseAtlas();
        }

        m_ItemIcon.ReleaseAtlas();
    }

    /// <summary>
    /// 刷新时间
    /// </summary>
    /// <returns></returns>
    private IEnumerator RefreshTime(DateTime resetTime)
    {
        while (true)
        {
            // Remaining time is measured against server time, not the device clock.
            var ts = resetTime.Subtract(ServerTime.Instance.CurServerTime);

            // 倒计时结束
            if (ts.TotalSeconds < 0)
            {
                // Once the reset time has passed the loop ends, and the label keeps the last text
                // it was given.
                break;
            }

            m_RefreshTimeText.text = FormatTime((int)ts.TotalSeconds);
            // The label updates once per second of scaled game time.
            yield return new WaitForSeconds(1f);
        }
    }

    /// <summary>
    /// 格式化时间
    /// </summary>
    private string FormatTime(int seconds)
    {
        // Negative input is clamped to 0, giving 00:00:00.
        if (seconds < 0)
            seconds = 0;

        // Hours are not wrapped at 24. For example, 3725 gives 01:02:05, and 90000 gives 25:00:00.
        var sec = seconds % 60;
        var min = seconds / 60;
        var hour = min / 60;
        min = min % 60;

        return new StringBuilder().Append(hour.ToString("D2"))
                            .Append(":")
                            .Append(min.ToString("D2"))
                            .Append(":")
                            .Append(sec.ToString("D2"))
                            .ToString();
    }
    #endregion
}

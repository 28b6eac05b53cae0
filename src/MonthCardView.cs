/*
 * Displays the recharge card offer for month, season, week or other card types, and drives its buy
 * and claim flow. When shown, and on each state notification, it reads MonthCardData from
 * ActivityLogic. It caches the card type, status, product id and per-day reward, then redraws the
 * price, descriptions, remaining days and button. A COMPLETED status makes the operate button send
 * a claim request. NOTCOMPLETED makes it send a check request, and the check response disables the
 * button, sets m_HasBuy and passes product, price, diamond and type to the platform "monthPay"
 * call. NotedRechageResult reopens the button after a failed result.
 */
using System;
using System.Collections.Generic;
using Protocols;
using UnityEngine;
using UnityEngine.UI;

public class MonthCardView : UIWindow
{
    [SerializeField] private Text m_CountDownTime;
    [SerializeField] private Text m_Price;
    [SerializeField] private Image m_ButtonImg;
    [SerializeField] private Button m_OperateBtn;
    [SerializeField] private Sprite[] m_ButtonSprites;
    [SerializeField] private Text m_Description1;
    [SerializeField] private Text m_Description2;
    [SerializeField] private Text m_Description3;
    [SerializeField] private GameObject m_PriceObj;
    [SerializeField] private GBArtTextGroup m_ArtTextGroup;
    [SerializeField] private GameObject m_MbObj;
    [SerializeField] private Text m_RefreshTimeTip;
    [SerializeField] private GameObject m_MonthCardRecharge;
    /// <summary>
    /// Product id from the latest state data; it is passed to the platform in the check response
    /// handler.
    /// </summary>
    private string m_ProductId = string.Empty;
    private string ProductId
    {
        get { return m_ProductId; }
    }

    /// <summary>
    /// Status from the latest MonthCardData. It selects claim versus check in OnClickOperateBtn,
    /// and NotedRechageResult only acts while it is NOTCOMPLETED.
    /// </summary>
    private ACTIVITY_TARGET_STATUS_TYPE m_GetRewardType;

    /// <summary>
    /// Cast straight from MonthCardData.CardId; it picks the day count and is sent to the platform
    /// as its enum name.
    /// </summary>
    private ECardType m_CardType = ECardType.Month;

    /// <summary>
    /// Per-day reward from the data, sent to the platform as the "diamond" value.
    /// </summary>
    private int diamond;

    /// <summary>
    /// Set when a check response arrives and cleared by a failed recharge result. While it is set,
    /// a NOTCOMPLETED redraw keeps the button disabled, so a second purchase cannot start during
    /// payment.
    /// </summary>
    private bool m_HasBuy = false;

    protected override void PrepareToShow(object uiData)
    {
        base.PrepareToShow(uiData);
        // The item detail view is re-parented under this window while it is open; AlreadyHide
        // frees it again.
        CommonUI.Instance.ItemDetailView.AttachTo(this.transform, false);
    }

    protected override void ReadyToShow(object uiData)
    {
        base.ReadyToShow(uiData);
        // Draws from the data already held, instead of waiting for the next state notification.
        OnHandlePlayerActivityMonthCardStateNtf();
        m_MonthCardRecharge.SetActive(true);
    }

    protected override void AlreadyHide()
    {
        base.AlreadyHide();
        CommonUI.Instance.ItemDetailView.Free();
        m_MonthCardRecharge.SetActive(false);
    }

    protected override void OnDoEnable()
    {
        // Each listener is paired with a removal in OnDoDisable. Removal passes new delegate
        // instances, which still match because C# delegates to the same method and target compare
        // equal.
        EventManager.AddL2UEventListener("L2U_PlayerActivityMonthCardStateNtf", new Callback(OnHandlePlayerActivityMonthCardStateNtf));
        EventManager.AddL2UEventListener<string, string>("L2U_Pay_GetOrderIdRsp", new Callback<string, string>(GetOrderIdRsp));
        EventManager.AddL2UEventListener("L2U_PlayerActivityMonthCardCheckRsp", new Callback(OnHandlMonthCardCheckRsp));
    }
    protected override void OnDoDisable()
    {
        EventManager.RemoveL2UEventListener("L2U_PlayerActivityMonthCardStateNtf", new Callback(OnHandlePlayerActivityMonthCardStateNtf));
        EventManager.RemoveL2UEventListener<string, string>("L2U_Pay_GetOrderIdRsp", new Callback<string, string>(GetOrderIdRsp));
        EventManager.RemoveL2UEventListener("L2U_PlayerActivityMonthCardCheckRsp", new Callback(OnHandlMonthCardCheckRsp));
    }

    public void OnCloseBtnClick()
    {
        UIManager.ShowUISync(GlobalFunc.GetCurSceneWndID(), null, EWndID.UI_MonthCard);
    }
    public void NotedRechageResult(int result)
    {
        if (m_GetRewardType == ACTIVITY_TARGET_STATUS_TYPE.NOTCOMPLETED)
        {
            //rechage fail
            if (result == -1 || result == 0)
            {
                m_OperateBtn.interactable = true;
                m_HasBuy = false;
            }
        }
    }

    public void OnClickOperateBtn()
    {
        if (m_GetRewardType == ACTIVITY_TARGET_STATUS_TYPE.COMPLETED)
        {
            PlayerActivityClaimRewardReq req = new PlayerActivityClaimRewardReq();
            // The claim targets the activity id registered for the MonthCard activity type.
            req.activityId = ActivityLogic.Instance.GetActivityData().GetActivityIdByType(StaticData.ACTIVITY_TYPE.MonthCard);
            ClientNet.SendMessage(req);
        }
        else if (m_GetRewardType == ACTIVITY_TARGET_STATUS_TYPE.NOTCOMPLETED)
        {
            PlayerActivityMonthCardCheckReq req = new PlayerActivityMonthCardCheckReq();
            ClientNet.SendMessage(req);
            // Starts a network wait keyed to the check-response protocol id; the reply reaches
            // OnHandlMonthCardCheckRsp through the L2U listener.
            CommonUI.Instance.NetWaitControl.StartWaiting(ProtoID.CMD_PLAYER_ACTIVITY_MonthCard_Check_Rsp);
        }

    }

    /// <summary>
    /// MOMO and TW receive only the product id and the order id under "number". Other non-Internal
    /// platforms also receive server and role details, with the order id under "extenalString".
    /// Internal receives nothing. Both payloads are MiniJSON-encoded and passed to "beginpay".
    /// </summary>
    private void GetOrderIdRsp(string productId, string orderId)
    {
        if (PCommonLogic.PlatformID == EPID.MOMO || PCommonLogic.PlatformID == EPID.TW)
        {
            Dictionary<string, string> data = new Dictionary<string, string>();
            data.Add("productId", productId);
            data.Add("number", orderId);
            string msg = MiniJSON.jsonEncode(data);
            PCommonLogic.CallPlatformMethod("beginpay", new string[] { msg });
        }
        else if (PCommonLogic.PlatformID != EPID.Internal)
        {
            Dictionary<string, string> data = new Dictionary<string, string>();
            data.Add("serverId", PlayerSetting.LastServerIdFirst.ToString());
            data.Add("roleId", GamePlayer.MainPlayer.PlayerAttr.AttrData.RoleId.ToString());
            data.Add("roleLevel", GamePlayer.MainPlayer.PlayerAttr.AttrData.Level.ToString());
            data.Add("roleName", GamePlayer.MainPlayer.PlayerAttr.AttrData.Name);
            data.Add("guildName", GamePlayer.MainPlayer.PlayerAttr.AttrData.DanceGroupName);
            data.Add("vipLevel", GamePlayer.MainPlayer.PlayerAttr.AttrData.VipLevel.ToString());
            data.Add("balance", GamePlayer.MainPlayer.PlayerAttr.AttrData.CurrencyM.ToString());
            data.Add("productId", productId);
            data.Add("extenalString", orderId);
            string msg = MiniJSON.jsonEncode(data);
            PCommonLogic.CallPlatformMethod("beginpay", new string[] { msg });
        }
    }

    private void OnHandlMonthCardCheckRsp()
    {
        // Both flags are set before the platform call, so a state notification during payment
        // keeps the button disabled.
        m_HasBuy = true;
        m_OperateBtn.interactable = false;
        if (PCommonLogic.PlatformID != EPID.Internal)
        {
            Dictionary<string, string> data = new Dictionary<string, string>();
            data.Add("productId", m_ProductId);
            // The price sent is the display text, i.e. CostYuan formatted by float.ToString.
            data.Add("price", m_Price.text);
            data.Add("diamond", Convert.ToString(diamond));

            data.Add("type", m_CardType.ToString());
            string msg = MiniJSON.jsonEncode(data);
            Debug.Log("=====msg: " + msg);
            PCommonLogic.CallPlatformMethod("monthPay", new string[] { msg });
        }
        else
        {
            // On Internal no payment starts, and the button stays disabled with m_HasBuy still
            // set.
            GlobalFunc.LogError("Internal cannot pay");
        }
    }

    //数据进入
    private void OnHandlePlayerActivityMonthCardStateNtf()
    {
        // When the data is null nothing is redrawn and all cached fields keep their previous
        // values.
        MonthCardData monthCardData = ActivityLogic.Instance.GetActivityData().MonthCardData;
        if (monthCardData != null)
        {
            float price = monthCardData.CostYuan;
            m_CardType = (ECardType)monthCardData.CardId;
            m_GetRewardType = monthCardData.CardStatus;
            m_ProductId = monthCardData.ProductId;
            m_Price.text = price.ToString();
            diamond = monthCardData.Reward;

            Debug.Log("=====OnHandlePlayerActivityMonthCardStateNtf: " + m_CardType.ToString() + "==productID:" + monthCardData.ProductId + "==m_Price:" + m_Price.text + "==diamond:" + monthCardData.Reward);

            // Day count: Month 30, Season 90, Week 7, and any other type 365. For example, a
            // Season card with Reward 100 makes the art text show 100 * 90 = 9000.
            int day = 30;
            if (m_CardType == ECardType.Month)
            {
                day = 30;
            }
            else if (m_CardType == ECardType.Season)
            {
                day = 90;
            }
            else if (m_CardType == ECardType.Week)
            {
                day = 7;
            }
            else
            {
                day = 365;
            }
            m_ArtTextGroup.Init(monthCardData.Reward * day);
            // Moves m_MbObj to the end of its siblings so it draws above them.
            m_MbObj.transform.SetAsLastSibling();

            // Description 1 uses monthCardData.Price, which is separate from the CostYuan value
            // shown in m_Price.
            m_Description1.text = SystemTips.GetTipsContent("Activity_MonthCardDes1", new string[] { monthCardData.Price.ToString() });

            // Per-day reward, not multiplied; the tip receives reward and day count as separate
            // arguments.
            int totalTimeDiamond = monthCardData.Reward;
            m_Description2.text = SystemTips.GetTipsContent("Activity_MonthCardDes2", new string[] { totalTimeDiamond.ToString(), day.ToString() });

            m_Description3.text = SystemTips.GetTipsContent("Activity_MonthCardDes3");

            // Bought states hide the price, use sprite index 1 and show the remaining days.
            // COMPLETED is white and clickable for claiming, and any other bought status is
            // grey-tinted and disabled. m_ButtonSprites needs at least two entries.
            if (monthCardData.CardStatus != ACTIVITY_TARGET_STATUS_TYPE.NOTCOMPLETED)
            {
                m_PriceObj.SetActive(false);
                if (monthCardData.CardStatus == ACTIVITY_TARGET_STATUS_TYPE.COMPLETED)
                {
                    m_ButtonImg.sprite = m_ButtonSprites[1];
                    m_ButtonImg.color = new Color(1, 1, 1);
                    m_OperateBtn.interactable = true;
                }
                else
                {
                    m_ButtonImg.sprite = m_ButtonSprites[1];
                    m_ButtonImg.color = new Color(0.58f, 0.52f, 0.52f);
                    m_OperateBtn.interactable = false;
                }

                m_CountDownTime.gameObject.SetActive(true);
                m_CountDownTime.text = monthCardData.RemainDays.ToString();
            }
            else
            {
                // Unbought state shows the price with sprite 0. The button stays disabled only
                // while a purchase started by the check response is still in flight.
                m_PriceObj.SetActive(true);
                m_ButtonImg.sprite = m_ButtonSprites[0];
                m_ButtonImg.color = new Color(1, 1, 1);
                if (m_HasBuy)
                {
                    m_OperateBtn.interactable = false;
                }
                else
                {
                    m_OperateBtn.interactable = true;
                }
                m_CountDownTime.gameObject.SetActive(false);
            }

            m_RefreshTimeTip.text = SystemTips.GetTipsContent("Activity_RefreshTimeTip");
        }
    }

}

/*
 * Auction panel for normal auctions. It shows the current price, the bidder list and the places
 * left, and lets the player bid a chosen amount, pay the fixed maximum price, or bid for a friend
 * picked in AuctionFriendView. The open UI response stores the prices and the bid target, then
 * DoCheckButtonState applies the activity status, mostly through the BHelp setter, which decides
 * the help buttons, the friend card and whether the bid buttons work. Both bid paths confirm in a
 * yes/no box, check CurrencyM and send ActivityAuctionBiddingReq for the target, which is the
 * player when none is set. Change notices update price and winners only for the shown activity.
 */
using Protocols;
using UnityEngine;
using UnityEngine.UI;

public class AuctionView : AuctionViewBase
{

    #region Data

    [SerializeField]
    private Text m_CurPrice;

    [SerializeField]
    private Text m_OncePrice;

    [SerializeField]
    private FigureRegulator m_FigureRegulator;

    [SerializeField]
    private AuctionFriendItem m_friendItem;

    [SerializeField]
    private Button m_OnePriceBtn;

    [SerializeField]
    private Button m_BiddingBtn;

    [SerializeField]
    private Button m_HelpBtn;

    [SerializeField]
    private Button m_CancelHelpBtn;

    [SerializeField]
    private AuctionFriendView m_FriendView;

    [SerializeField]
    private GameObject m_OnePriceObjGroup;

    /// <summary>
    /// True while bidding for another player; changed only through BHelp.
    /// </summary>
    private bool m_bHelp = false;

    /// <summary>
    /// 下注对象
    /// </summary>
    private ulong m_TargetPlayerId = 0;
    /// <summary>
    /// 自己的出价
    /// </summary>
    private int m_MyPrice = 0;
    #endregion Data

    private bool BHelp
    {
        set
        {
            m_bHelp = value;
            if (m_bHelp)
            {
                // The help and cancel buttons appear only while m_MyPrice is 0, so after a bid the
                // target can no longer be switched from here.
                m_CancelHelpBtn.gameObject.SetActive(m_MyPrice == 0);
                m_HelpBtn.gameObject.SetActive(false);
                var lst = FriendLogic.Instance.WrapFriends;
                // If the target is not a known friend, the friend card is left as it was.
                if (lst.ContainsKey(m_TargetPlayerId))
                {
                    var item = lst[m_TargetPlayerId];
                    if (item != null)
                    {
                        m_friendItem.InitItem(item.friendInfo);
                        m_friendItem.SetViewVisible(true);
                    }
                    else
                    {
                        m_friendItem.SetViewVisible(false);
                    }
                }
            }
            else
            {
                m_CancelHelpBtn.gameObject.SetActive(false);
                m_HelpBtn.gameObject.SetActive(m_MyPrice == 0);
                m_friendItem.SetViewVisible(false);
            }
            ESex auctionForSex = (ESex)Config.Sex;
            ESex playerSex = GamePlayer.MainPlayer.PlayerAttr.AttrData.Sex;
            // Bidding is blocked when the auction is limited to one sex (Config.Sex not 0) that
            // differs from the player's, unless the player bids for a friend.
            if (Config.Sex != 0 && auctionForSex != playerSex && !m_bHelp)
            {
                m_OnePriceBtn.interactable = false;
                m_BiddingBtn.interactable = false;
            }
            else
            {
                // Otherwise both buttons work unless a cap exists and has been reached: with
                // MaxPrice 1000 and m_MyPrice 1000 both are off. A MaxPrice of 0 means no cap.
                m_OnePriceBtn.interactable = !(Config.MaxPrice != 0 && m_MyPrice >= Config.MaxPrice);
                m_BiddingBtn.interactable = !(Config.MaxPrice != 0 && m_MyPrice >= Config.MaxPrice);
            }
        }
    }

    #region Call Back
    public void OnClickHelpBtn()
    {
        // Friends are filtered by the auction's Config.Sex, so only friends who fit the
        // restriction are offered.
        m_FriendView.ShowView((ESex)Config.Sex);
    }

    public void OnClickCancelBtn()
    {
       CommonUI.Instance.TipsBox.ShowYesNoTipsBox(new TipsBoxContent(SystemTips.GetTipsContent("Auction_WhetherCancelToHelp", m_friendItem.PlayerInfo.name)), () =>
       {
           // After confirmation, cancelling is refused when the target is another player and a bid
           // has been placed. Otherwise the target is reset to 0, so the next bid is for the
           // player.
           if (m_TargetPlayerId != GamePlayer.MainPlayer.PlayerAttr.AttrData.RoleId && m_MyPrice > 0)
           {
               CommonUI.Instance.TipsBox.ShowOKTipsBox(new TipsBoxContent(SystemTips.GetTipsContent("Auction_CantCancelToHelp"), string.Empty), null, false);
               return;
           }
           m_TargetPlayerId = 0;
           BHelp = false;
       }, null, false);
    }

    public void OnClickOncePriceBtn()
    {
        string helpContent;
        if (m_bHelp)
        {
            helpContent = SystemTips.GetTipsContent("Auction_WhetherHelpUseMaxPrice", m_friendItem.PlayerInfo.name, Config.ItemName);
        }
        else
        {
            helpContent = SystemTips.GetTipsContent("Auction_WhetherBiddingUseMaxPrice", Config.ItemName);
        }
        CommonUI.Instance.TipsBox.ShowYesNoTipsBox(new TipsBoxContent(helpContent) , () =>
        {
            long currencyM = GamePlayer.MainPlayer.PlayerAttr.AttrData.CurrencyM;
            // The fixed price needs the full MaxPrice in CurrencyM; if the player has less, a
            // second box offers the recharge window instead of sending.
            if (currencyM < Config.MaxPrice)
            {
                CommonUI.Instance.TipsBox.ShowYesNoTipsBox(new TipsBoxContent(SystemTips.GetTipsContent("NotEnoughCurrencyM"), string.Empty), () =>
                {
                    UIManager.ShowUISync(EWndID.UI_Recharge, null);
                }, null, false);
                return;
            }
            ActivityAuctionBiddingReq req = new ActivityAuctionBiddingReq();
            req.activityId = Config.ActivityId;
            req.IsMaxPrice = true;
            req.price = Config.MaxPrice;
            // The id is unsigned, so this replaces only 0 with the player's own role id, and
            // stores it so later checks treat the player as the target.
            m_TargetPlayerId = m_TargetPlayerId <= 0 ? GamePlayer.MainPlayer.PlayerAttr.AttrData.RoleId : m_TargetPlayerId;
            req.TargetRoleId = m_TargetPlayerId;
            ClientNet.SendMessage(req);
            CommonUI.Instance.NetWaitControl.StartWaiting(ProtoID.CMD_PLAYER_ACTIVITY_AUCTION_BIDDING_RSP);
        }, null,false);
    }

    public void OnClickBiddingBtn()
    {
        // The amount comes from the regulator; at or above a positive MaxPrice it goes to the
        // fixed price flow instead.
        int biddingPrice = m_FigureRegulator.Quantity;
        if (Config.MaxPrice > 0 && biddingPrice >= Config.MaxPrice)
        {
            OnClickOncePriceBtn();
            return;
        }
        string helpContent;
        if (m_bHelp)
        {
            helpContent = SystemTips.GetTipsContent("Auction_WhetherHelpFriend", biddingPrice.ToString(), m_friendItem.PlayerInfo.name, Config.ItemName);
        }
        else
        {
            helpContent = SystemTips.GetTipsContent("Auction_WhetherBidding", Config.ItemName, biddingPrice.ToString());
        }
        CommonUI.Instance.TipsBox.ShowYesNoTipsBox(new TipsBoxContent(helpContent) , () =>
        {
            // The price is read from m_CurPrice when the player confirms, so a change that arrives
            // while the box is open counts. A bid must beat the current price, or match it only as
            // the opening bid: with MinPrice 100, current 100 and no winners, 100 is accepted;
            // once any winner exists, 101 or more is needed.
            if (biddingPrice > int.Parse(m_CurPrice.text) ||
                (biddingPrice == int.Parse(m_CurPrice.text) && int.Parse(m_CurPrice.text) == Config.MinPrice && m_WinnerInforGroup.WinnerInforCount == 0))
            {
                long currencyM = GamePlayer.MainPlayer.PlayerAttr.AttrData.CurrencyM;
                if (currencyM < biddingPrice)
                {
                    CommonUI.Instance.TipsBox.ShowYesNoTipsBox(new TipsBoxContent(SystemTips.GetTipsContent("NotEnoughCurrencyM"), string.Empty), () =>
                    {
                        UIManager.ShowUISync(EWndID.UI_Recharge, null);
                    }, null, false);
                    return;
                }
                ActivityAuctionBiddingReq req = new ActivityAuctionBiddingReq();
                req.activityId = Config.ActivityId;
                req.IsMaxPrice = false;
                req.price = biddingPrice;
                m_TargetPlayerId = m_TargetPlayerId <= 0 ? GamePlayer.MainPlayer.PlayerAttr.AttrData.RoleId : m_TargetPlayerId;
                req.TargetRoleId = m_TargetPlayerId;
                ClientNet.SendMessage(req);
                CommonUI.Instance.NetWaitControl.StartWaiting(ProtoID.CMD_PLAYER_ACTIVITY_AUCTION_BIDDING_RSP);
            }
            else
            {
                CommonUI.Instance.TipsBox.ShowOKTipsBox(new TipsBoxContent(SystemTips.GetTipsContent("Auction_BelowCurrentPrice"), string.Empty), null, false);
            }
        }, null,false);
    }

    public void SelectPlayerInfo(FriendInfo info)
    {
        // Nothing is sent here; after confirmation the target is stored, help mode turns on and
        // the friend list closes. The target reaches the server with the next bid.
        CommonUI.Instance.TipsBox.ShowYesNoTipsBox(new TipsBoxContent(SystemTips.GetTipsContent("Auction_WhetherConfirmToHelp", info.name, Config.ItemName)), () =>
        {
            m_TargetPlayerId = info.id;
            m_friendItem.InitItem(info);
            BHelp = true;
            m_FriendView.HideView();
        }, null, false);
    }

    #endregion

    protected override void DoShowView()
    {
        // Starts with bidding and help controls off; OnHandleOpenUIRsp turns them on through
        // DoCheckButtonState.
        m_OnePriceBtn.interactable = false;
        m_BiddingBtn.interactable = false;
        m_HelpBtn.gameObject.SetActive(false);
        m_CancelHelpBtn.gameObject.SetActive(false);
    }

    #region Private Functions
    private void OverFlowTipFunc(bool isUp)
    {
        // Callback for FigureRegulator; isUp true means the amount went past the maximum.
        if (isUp)
        {
            CommonUI.Instance.TipsBox.ShowOKTipsBox(new TipsBoxContent(SystemTips.GetTipsContent("Auction_OverflowMax")), null, false);
        }
        else
        {
            CommonUI.Instance.TipsBox.ShowOKTipsBox(new TipsBoxContent(SystemTips.GetTipsContent("Auction_OverflowMin")), null, false);
        }
    }
    #endregion

    protected override void OnDoEnable()
    {
        EventManager.AddL2UEventListener<ActivityAuctionOpenUIRsp>("L2U_ActivityAuctionOpenUIRsp", OnHandleOpenUIRsp);
        EventManager.AddL2UEventListener<int>("L2U_ActivityAuctionBiddingRsp", OnHandleBiddingRsp);
        EventManager.AddL2UEventListener<ActivityAuctionChangeNtf>("L2U_ActivityAuctionChangeNtf", OnHandleChangeNtf);
    }

    protected override void OnDoDisable()
    {
        EventManager.RemoveL2UEventListener<ActivityAuctionOpenUIRsp>("L2U_ActivityAuctionOpenUIRsp", OnHandleOpenUIRsp);
        EventManager.RemoveL2UEventListener<int>("L2U_ActivityAuctionBiddingRsp", OnHandleBiddingRsp);
        EventManager.RemoveL2UEventListener<ActivityAuctionChangeNtf>("L2U_ActivityAuctionChangeNtf", OnHandleChangeNtf);
    }

    protected override void DoCheckButtonState(ACTIVITY_STATUS_TYPE type)
    {
        if (type == ACTIVITY_STATUS_TYPE.CLOSED)
        {
            // The setter runs first so the friend card reflects the target, and the lines after it
            // override the buttons it may have enabled; reversing the order would leave bidding
            // open on a closed auction.
            BHelp = m_TargetPlayerId > 0 && m_TargetPlayerId != GamePlayer.MainPlayer.PlayerAttr.AttrData.RoleId ? true : false;
            m_OnePriceBtn.interactable = false;
            m_BiddingBtn.interactable = false;
            m_HelpBtn.gameObject.SetActive(false);
            m_CancelHelpBtn.gameObject.SetActive(false);
        }
        else if (type == ACTIVITY_STATUS_TYPE.UNOPENED)
        {
            // BHelp is not touched, so m_bHelp keeps its last value while the controls are forced
            // off and the friend card is hidden.
            m_HelpBtn.gameObject.SetActive(false);
            m_CancelHelpBtn.gameObject.SetActive(false);
            m_OnePriceBtn.interactable = false;
            m_BiddingBtn.interactable = false;
            m_friendItem.SetViewVisible(false);
        }
        else if (type == ACTIVITY_STATUS_TYPE.OPENING)
        {
            // A target equal to the player's own role id counts as bidding for oneself, not as
            // helping.
            BHelp = m_TargetPlayerId > 0 && m_TargetPlayerId != GamePlayer.MainPlayer.PlayerAttr.AttrData.RoleId ? true : false;
        }
    }


    #region Net Work
    private void OnHandleOpenUIRsp(ActivityAuctionOpenUIRsp rsp)
    {
        SetConfigState();
        m_HasPayPrice.text = rsp.my_price.ToString();

        m_WinnerInforGroup.Refresh(rsp.auction_player_list, false);

        // Places left are MaxCount minus the winners who paid the fixed price: MaxCount 5 with 2
        // such winners shows 3.
        m_WinnersNumber.text = (Config.MaxCount - m_WinnerInforGroup.OneTimePriceNum).ToString();

        m_CurPrice.text = rsp.current_price.ToString();
        // The regulator starts at the current price and cannot go below it. Its upper bound is
        // MaxPrice, or int.MaxValue when MaxPrice is 0.
        m_FigureRegulator.Init(rsp.current_price, rsp.current_price, Config.MaxPrice > 0 ? Config.MaxPrice : int.MaxValue, Config.Step, OverFlowTipFunc);
        m_TargetPlayerId = rsp.target_playerId;
        m_MyPrice = rsp.my_price;
        // The fixed price controls show only when the highest price text is not 0.
        m_OnePriceObjGroup.SetActive(int.Parse(m_HighestPrice.text) != 0);
        // Runs last because the button rules depend on the m_MyPrice and target just stored.
        DoCheckButtonState(StatusType);
    }

    private void OnHandleBiddingRsp(int myprice)
    {
        // The response carries the player's new total price, which also hides the help buttons
        // from now on through BHelp.
        m_HasPayPrice.text = myprice.ToString();
        m_MyPrice = myprice;
        CommonUI.Instance.TipsBox.ShowOKTipsBox(new TipsBoxContent(SystemTips.GetTipsContent("Auction_BiddingSuccess")), null, false);
        DoCheckButtonState(StatusType);
    }

    private void OnHandleChangeNtf(ActivityAuctionChangeNtf ntf)
    {
        // Notices for other activities are ignored.
        if (ntf.activityId == Config.ActivityId)
        {
            m_CurPrice.text = ntf.current_price.ToString();
            // Resets the regulator to the new current price, discarding any amount the player had
            // set.
            m_FigureRegulator.Quantity = ntf.current_price;
            m_WinnerInforGroup.Refresh(ntf.auction_player_list, false);
            m_WinnersNumber.text = (Config.MaxCount - m_WinnerInforGroup.OneTimePriceNum).ToString();
        }
    }

    #endregion Net Work
}

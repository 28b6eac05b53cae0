/*
 * Tests the auction window through the client's real dispatch path. Each test fills two lots into
 * static data and pushes their activity status. It then enters the world as role 1, a female with
 * 5000 CurrencyM, opens the window on one lot and answers the open request with a starting price.
 * Assertions read widgets by scene path and the requests the client queued through Sent. The
 * window and the friend data that HelpRows loads outlive a test, so Dispose resets them before the
 * base teardown.
 */
using System.Linq;
using Protocols;
using StaticData;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// Lots 301 "Star Dress" (anyone) and 302 "Moon Shoes" (male), both open; role 1 is female with 5000 M.
/// </summary>
[Collection("ClientNet")]
public class AuctionTests : ListenedGame
{
    public AuctionTests()
    {
        // Both ids are registered as auction activities so the status notice sent next names
        // activities the client knows.
        Table(Row<ActivityStaticData>("Id", 301, "ActivityType", ACTIVITY_TYPE.Auction), Row<ActivityStaticData>("Id", 302, "ActivityType", ACTIVITY_TYPE.Auction));
        // The third argument becomes the lot's Sex: lot 301 has 0 and lot 302 has 1. The female
        // player can bid on 301 but finds the bidding button disabled on 302.
        Table(Lot(301, "Star Dress", 0), Lot(302, "Moon Shoes", 1));
        SetActivities(ACTIVITY_STATUS_TYPE.OPENING, ACTIVITY_STATUS_TYPE.OPENING);
        // Sex 2 makes the player female, which decides which lots she may bid on herself and which
        // friends the Help list offers.
        EnterWorld(new PlayerBuffNtf(), "Sex", "2", "CurrencyM", "5000");
    }

    /// <summary>
    /// Hides the window and marks the friend list as not loaded, so a friend list dispatched in one
    /// test does not carry into the next. The base teardown runs last.
    /// </summary>
    public override void Dispose()
    {
        UIManager.HideUI(EWndID.UI_Auction);
        FriendLogic.Instance.HasInitFriendData = false;
        FriendLogic.Instance.WrapFriends.Clear();
        base.Dispose();
    }

    /// <summary>
    /// Every lot shares a price range of 100 to 1000, a step of 10 and 5 winners. The 5 later reads
    /// as m_WinnersNumber, and the 1000 as m_HighestPrice and as the one-price bid.
    /// </summary>
    static AuctionConf Lot(int id, string name, int sex)
    {
        return Row<AuctionConf>("ActivityId", id, "ItemName", name, "Sex", sex, "MinPrice", 100, "MaxPrice", 1000, "Step", 10, "MaxCount", 5);
    }

    /// <summary>
    /// Sends both lots' statuses in one notice through the same dispatch the network path uses, so
    /// each call replaces the whole known state.
    /// </summary>
    static void SetActivities(ACTIVITY_STATUS_TYPE lot301, ACTIVITY_STATUS_TYPE lot302)
    {
        PlayerActivityListStateNtf ntf = new PlayerActivityListStateNtf();
        ntf.activityList.Add(new PlayerActivityStatus { activityId = 301, activityStatus = lot301 });
        ntf.activityList.Add(new PlayerActivityStatus { activityId = 302, activityStatus = lot302 });
        GameHarness.Dispatch(ProtoID.CMD_PLAYER_ACTIVITY_LIST_STATE_NTF, ntf);
    }

    /// <summary>The auction window opened on a lot, its open request answered.</summary>
    Transform Open(int activityId)
    {
        // The window opens over UI_World, which must still be showing once the window closes.
        UIManager.ShowUISync(EWndID.UI_Auction, new AuctionShowInfo { toShowActivityId = activityId, toShowSex = ESex.Female }, EWndID.UI_World);
        // Opening sends a close request carrying -1 as well as the open request for the chosen
        // lot; both are checked.
        Assert.Equal(-1, Sent<ActivityAuctionCloseUIReq>().activityId);
        Assert.Equal(activityId, Sent<ActivityAuctionOpenUIReq>().activityId);
        // A current price of 100 equals the lot's MinPrice, so the first bid at that price is
        // allowed.
        GameHarness.Dispatch(ProtoID.CMD_PLAYER_ACTIVITY_AUCTION_OPEN_UI_RSP, new ActivityAuctionOpenUIRsp { current_price = 100 });
        return GameObject.Find("UIManager/UI_Auction/m_AuctionView").transform;
    }

    static void Confirm(string key)
    {
        // Tip texts can hold placeholders, so only the part before the first '{' is compared. A
        // tip "Bid {0}?" is matched on "Bid ", and then Yes is clicked.
        Assert.StartsWith(SystemTips.GetTipsContent(key).Split('{')[0], GameHarness.TextOf("CommonUI/TipsBox/Text"));
        ExampleHost.Click(GameObject.Find("CommonUI/TipsBox/Yes"));
    }

    [Fact]
    public void LotsOfTheTypeOpenOnTheWantedOne_ClosedLotLeavesAndOthersRenumber_ClosedOpenLotClosesTheWindow()
    {
        // Opening on 302 must select the second of the two lot toggles, not the first.
        Open(302);
        Transform lots = GameObject.Find("UIManager/UI_Auction/m_GoodsGroup/m_GoodsParent").transform;
        Assert.Equal(new[] { false, true }, new[] { 0, 1 }.Select(i => lots.GetChild(i).GetComponent<Toggle>().isOn));

        // Closing lot 301 removes its row, and the remaining row is renumbered from 2 to 1.
        SetActivities(ACTIVITY_STATUS_TYPE.CLOSED, ACTIVITY_STATUS_TYPE.OPENING);
        Assert.Equal(1, lots.childCount);
        Assert.Equal(1, lots.GetChild(0).GetComponent<AuctionGoods>().Number);

        // Closing the lot being shown posts the closed tip, sends a close request for 302 and
        // hides the window.
        SetActivities(ACTIVITY_STATUS_TYPE.CLOSED, ACTIVITY_STATUS_TYPE.CLOSED);
        Assert.Equal(SystemTips.GetTipsContent("Auction_TheActivityHasClosed"), GameHarness.TextOf("CommonUI/TipsBox/Text"));
        Assert.Equal(302, Sent<ActivityAuctionCloseUIReq>().activityId);
        Assert.False(UIManager.uimanager.IsUIShowing(EWndID.UI_Auction));
        Assert.True(UIManager.uimanager.IsUIShowing(EWndID.UI_World));
    }

    [Fact]
    public void BidAboveCurrentPriceIsSentAndShownPaid_BidNotAboveOthersIsRefused()
    {
        Transform view = Open(301);
        // 100 comes from the open response, 0 is nothing paid yet, and 5 and 1000 are the lot's
        // MaxCount and MaxPrice.
        Assert.Equal(new[] { "100", "0", "5", "1000" }, new[] { "m_CurPrice", "m_HasPayPrice", "m_WinnersNumber", "m_HighestPrice" }.Select(n => TextOf(view, n)));
        Assert.True(view.Find("m_HelpBtn").gameObject.activeSelf);
        Assert.True(view.Find("m_BiddingBtn").GetComponent<Button>().interactable && view.Find("m_OnePriceBtn").GetComponent<Button>().interactable);

        AuctionView auction = view.GetComponent<AuctionView>();
        ExampleHost.Click(view.Find("m_BiddingBtn").gameObject);
        Confirm("Auction_WhetherBidding");
        ActivityAuctionBiddingReq bid = Sent<ActivityAuctionBiddingReq>();
        // The bid is the current price of 100, not a max-price bid, and targets role 1, the player
        // herself.
        Assert.Equal((301, false, 100, 1ul), (bid.activityId, bid.IsMaxPrice, bid.price, bid.TargetRoleId));
        // The response's my_price becomes the paid amount. Once the player has bid, the Help
        // button is hidden.
        GameHarness.Dispatch(ProtoID.CMD_PLAYER_ACTIVITY_AUCTION_BIDDING_RSP, new ActivityAuctionBiddingRsp { my_price = 100 });
        Assert.Equal("100", TextOf(view, "m_HasPayPrice"));
        Assert.Equal(SystemTips.GetTipsContent("Auction_BiddingSuccess"), GameHarness.TextOf("CommonUI/TipsBox/Text"));
        Assert.False(view.Find("m_HelpBtn").gameObject.activeSelf);

        // Another player's 150 raises the current price. The player's next bid, which is not above
        // 150, is refused with the below-price tip and sends nothing new.
        ActivityAuctionChangeNtf ntf = new ActivityAuctionChangeNtf { activityId = 301, current_price = 150 };
        ntf.auction_player_list.Add(new AuctionPlayerInfo { playerId = 9, name = "Bob", price = 150 });
        GameHarness.Dispatch(ProtoID.CMD_PLAYER_ACTIVITY_AUCTION_CHANGE_NTF, ntf);
        Assert.Equal("150", TextOf(view, "m_CurPrice"));
        auction.OnClickBiddingBtn();
        Confirm("Auction_WhetherBidding");
        Assert.Equal(SystemTips.GetTipsContent("Auction_BelowCurrentPrice"), GameHarness.TextOf("CommonUI/TipsBox/Text"));
        auction.OnClickOncePriceBtn();
        // A one-price bid skips the price check and sends MaxPrice, 1000, with IsMaxPrice set.
        Confirm("Auction_WhetherBiddingUseMaxPrice");
        bid = Sent<ActivityAuctionBiddingReq>();
        Assert.Equal((true, 1000), (bid.IsMaxPrice, bid.price));
    }

    /// <summary>Friends 2001 Ann (female) and 2002 Tom (male); the view's Help lists those of the lot.</summary>
    static AuctionFriendItem[] HelpRows(Transform view)
    {
        // The friend list has to be loaded before Help is clicked so the view has friends to
        // filter by the lot's sex.
        GetFriendListRsp friends = new GetFriendListRsp();
        friends.friends.Add(new FriendInfo { id = 2001, name = "Ann", sex = ESex.Female });
        friends.friends.Add(new FriendInfo { id = 2002, name = "Tom", sex = ESex.Male });
        GameHarness.Dispatch(ProtoID.CMD_FRIEND_GET_FRIEND_LIST_RSP, friends);
        ExampleHost.Click(view.Find("m_HelpBtn").gameObject);
        // The list rows are read from m_FriendView/m_Layout after the click.
        return view.Find("m_FriendView/m_Layout").GetComponentsInChildren<AuctionFriendItem>();
    }

    [Fact]
    public void HelpListsFriendsOfTheLotsSexAndLaterBidsGoToThePickedFriend()
    {
        Transform view = Open(302);
        // Lot 302 is for males, so the female player cannot bid on it herself.
        Assert.False(view.Find("m_BiddingBtn").GetComponent<Button>().interactable);

        AuctionFriendItem[] rows = HelpRows(view);
        // Only Tom matches lot 302's sex, so Ann is left out.
        Assert.Equal(new[] { "Tom" }, rows.Select(r => r.PlayerInfo.name));
        // Choosing a friend and confirming shows the cancel button and closes the friend list.
        rows[0].OnClick();
        Confirm("Auction_WhetherConfirmToHelp");
        Assert.True(view.Find("m_CancelHelpBtn").gameObject.activeSelf);
        Assert.False(view.Find("m_FriendView").gameObject.activeSelf);

        view.GetComponent<AuctionView>().OnClickBiddingBtn();
        Confirm("Auction_WhetherHelpFriend");
        // While helping, bids target the friend's id, 2002, instead of role 1.
        Assert.Equal(2002ul, Sent<ActivityAuctionBiddingReq>().TargetRoleId);
    }

    [Fact]
    public void CancelledHelpLeavesLaterBidsToThePlayer()
    {
        Transform view = Open(301);
        AuctionView auction = view.GetComponent<AuctionView>();
        // Lot 301 is open to anyone, so the first row of the Help list is picked here.
        HelpRows(view)[0].OnClick();
        Confirm("Auction_WhetherConfirmToHelp");
        ExampleHost.Click(view.Find("m_CancelHelpBtn").gameObject);
        Confirm("Auction_WhetherCancelToHelp");
        Assert.True(view.Find("m_HelpBtn").gameObject.activeSelf);

        auction.OnClickBiddingBtn();
        Confirm("Auction_WhetherBidding");
        // After cancelling help, the bid targets the player's own role 1 again.
        Assert.Equal(1ul, Sent<ActivityAuctionBiddingReq>().TargetRoleId);
    }

    [Fact]
    public void ArtDigitsShowEachDigitAndHideSurplusImages()
    {
        // Init(120) yields one image per digit, with sprites 1, 2 and 0. Init(5) reuses the first
        // image and deactivates the other two instead of removing them. That is why the images are
        // fetched including inactive ones.
        GBArtTextGroup digits = new GameObject("Digits").AddComponent<GBArtTextGroup>();
        digits.Init(120);
        Image[] images = digits.GetComponentsInChildren<Image>(true);
        Assert.Equal(new[] { "m_Sprites_1", "m_Sprites_2", "m_Sprites_0" }, images.Select(i => i.sprite.name));
        digits.Init(5);
        Assert.Equal("m_Sprites_5", images[0].sprite.name);
        Assert.Equal(new[] { true, false, false }, images.Select(i => i.gameObject.activeSelf));
    }
}

/*
 * These tests exercise the activity center pages. The state notices are either built in the test
 * or replayed from a script, and each test checks the text, rows and buttons a page derives from
 * its static table rows and the latest notice. Every test starts logged in through the shared
 * harness and records each log message in m_Logs, so errors the game only logs can be asserted.
 * Pages are either shown inside the UI_ActivityCenter window or built alone with Make and InitUI.
 * One test opens a loopback TCP listener so it can read the claim requests the client actually
 * sends.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using Net;
using Protocols;
using StaticData;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[Collection("ClientNet")]
public class ActivityTests : IDisposable
{
    /// <summary>
    /// The handler stores only the condition text, so asserts match whole log messages without
    /// stack traces.
    /// </summary>
    readonly List<string> m_Logs = new List<string>();
    readonly GameHarness m_Game = new GameHarness();

    public ActivityTests()
    {
        Application.logMessageReceived += OnLog;
        LogIn(null, "Sex", "2");
    }

    /// <summary>
    /// The cleanup clears state the tests leave behind. The mall goods come from the secret zone
    /// test, and the login flag from the constructor's log-in.
    /// </summary>
    public void Dispose()
    {
        Application.logMessageReceived -= OnLog;
        LoginLogic.loginLogic.IsLoginSuccess = false;
        MomoMallData.Instance.MomoGoodsList.Clear();
        ClearTables();
        m_Game.Dispose();
    }

    void OnLog(string condition, string stackTrace, LogType type)
    {
        m_Logs.Add(condition);
    }

    /// <summary>
    /// One notice is sent listing every row with the same status. Its star dance start is 3725.5 s
    /// from now, which is 1 h 2 min 5.5 s. That gives the countdowns below 1:2:5 and 01:02:05 once
    /// the half second is dropped.
    /// </summary>
    static void SetActivities(ACTIVITY_STATUS_TYPE status, params ActivityStaticData[] rows)
    {
        StaticDataVisitor.Instance.SetTable(typeof(ActivityStaticData), rows);
        PlayerActivityListStateNtf ntf = new PlayerActivityListStateNtf { starDanceBeginTime = ServerTime.Instance.CurServerTime.AddSeconds(3725.5) };
        foreach (ActivityStaticData row in rows)
            ntf.activityList.Add(new PlayerActivityStatus { activityId = row.Id, activityStatus = status });
        GameHarness.Dispatch(ProtoID.CMD_PLAYER_ACTIVITY_LIST_STATE_NTF, ntf);
    }

    /// <summary>
    /// An activity page gets its id before the caller runs InitUI, because InitUI reads the rows
    /// for that id.
    /// </summary>
    static T Make<T>(int activityId = 0) where T : Component
    {
        T page = new GameObject(typeof(T).Name).AddComponent<T>();
        if (page is ActivityDetailBase detail)
            detail.SetActivityId(activityId);
        return page;
    }

    [Fact]
    public void SelectedActivityOpensItsPage_WeekdaysOrderedInTimeRange_OrTimesAlone()
    {
        SetActivities(ACTIVITY_STATUS_TYPE.OPENING,
            Row<ActivityStaticData>("Id", 201, "ActivityType", ACTIVITY_TYPE.Couple, "Description", "Dance with your partner", "WeeklyActivity", "5,2", "BeginTime", "20:00", "EndTime", "22:00"),
            Row<ActivityStaticData>("Id", 202, "ActivityType", ACTIVITY_TYPE.Couple, "WeeklyActivity", "", "BeginTime", "20:00", "EndTime", "22:00"));
        UIManager.ShowUISync(EWndID.UI_ActivityCenter, new Dictionary<string, int> { { "SelectedActivity", 201 } });
        EngineLoop.RunFrame();
        UIWindow wnd = UIManager.uimanager.GetUIWnd(EWndID.UI_ActivityCenter);
        Assert.Equal("Dance with your partner", TextOf(wnd, "m_ActivityContent/m_Couple/m_ActivityDescription"));
        // WeeklyActivity "5,2" is shown in ascending day order, 2 before 5. The begin time goes
        // with the first day and the end time with the last.
        Assert.Equal("周二20:00 - 周五22:00", TextOf(wnd, "m_ActivityContent/m_Couple/m_TimeRange"));

        ActivityCenterCouple page = Make<ActivityCenterCouple>(202);
        page.InitUI();
        // With an empty WeeklyActivity only the two times are shown.
        Assert.Equal("20:00 - 22:00", TextOf(page, "m_TimeRange"));
    }

    [Fact]
    public void Quest148OpensTheSevenDayPageAndItsListEntry_StateNoticeMarksClaimed_CloseHides()
    {
        SetActivities(ACTIVITY_STATUS_TYPE.OPENING, Row<ActivityStaticData>("Id", 701, "ActivityType", ACTIVITY_TYPE.SevenDayTarget, "Group", ActivityGroupType.Limit));
        // Only conf 7 belongs to activity 701, so the page gets one row even though the table
        // holds two.
        Table(Row<SevenDayTargetConf>("Id", 7, "ActivityId", 701), Row<SevenDayTargetConf>("Id", 8, "ActivityId", 702));
        QuestListNtf quests = new QuestListNtf();
        quests.quests.Add(new QuestInfoBody { TemplateId = 148 });
        GameHarness.Dispatch(ProtoID.CMD_QUEST_LIST_NTF, quests);
        PlayerActivitySevenDayTargetStateNtf ntf = new PlayerActivitySevenDayTargetStateNtf();
        ntf.targets[7] = ACTIVITY_TARGET_STATUS_TYPE.COMPLETED;
        GameHarness.Dispatch(ProtoID.CMD_PLAYER_ACTIVITY_SevenDayTarget_STATE_NTF, ntf);
        UIManager.ShowUISync(EWndID.UI_ActivityCenter);
        EngineLoop.RunFrame();

        UIWindow wnd = UIManager.uimanager.GetUIWnd(EWndID.UI_ActivityCenter);
        Transform rows = wnd.transform.Find("m_ActivityContent/m_SevenDayTarget/m_ElemGroup");
        Assert.Equal(1, rows.childCount);
        Assert.Equal("All_Complete", TextOf(rows.GetChild(0), "m_Status"));
        Assert.NotNull(wnd.transform.Find("m_ActivityContent/m_ActivityList/Activity701"));
        ntf.targets[7] = ACTIVITY_TARGET_STATUS_TYPE.CLAIMED;
        GameHarness.Dispatch(ProtoID.CMD_PLAYER_ACTIVITY_SevenDayTarget_STATE_NTF, ntf);
        Assert.Equal("All_HaveGet", TextOf(rows.GetChild(0), "m_Status"));

        ExampleHost.Click(wnd.transform.Find("m_ActivityContent/m_CloseBtn").gameObject);
        Assert.False(wnd.gameObject.activeSelf);
        // The empty quest list removes quest 148 again, so later tests do not see it.
        GameHarness.Dispatch(ProtoID.CMD_QUEST_LIST_NTF, new QuestListNtf());
    }

    [Fact]
    public void StarDanceCountsDownWhileUnopened_TapTellsNotOpen_OpenTapLeavesForTheWorld()
    {
        using (TempAppDir dir = new TempAppDir())
        {
            // The tip file only defines All_HHMMSS as {0}:{1}:{2}, with no zero padding. That is
            // why the countdown reads 1:2:5.
            File.WriteAllText(dir.PathOf("systemtip.txt"), "All_HHMMSS={0}:{1}:{2}\n");
            SystemTipsMgr.LoadSysTip();
        }
        SetActivities(ACTIVITY_STATUS_TYPE.UNOPENED, Row<ActivityStaticData>("Id", 301, "ActivityType", ACTIVITY_TYPE.StarDance));
        ActivityCenterStarDance page = Make<ActivityCenterStarDance>(301);
        page.InitUI();
        Assert.Equal("1:2:5", TextOf(page, "m_CountDownTime"));

        page.OnClickIntoStarDance();
        Assert.Equal("Activity_StarDanceNotOpen", LastBubble());

        SetActivities(ACTIVITY_STATUS_TYPE.OPENING, Row<ActivityStaticData>("Id", 301, "ActivityType", ACTIVITY_TYPE.StarDance));
        UIManager.ShowUISync(EWndID.UI_ActivityCenter, new Dictionary<string, int> { { "SelectedActivity", 301 } });
        EngineLoop.RunFrame();
        UIWindow wnd = UIManager.uimanager.GetUIWnd(EWndID.UI_ActivityCenter);
        // Once the activity is OPENING, the same tap closes the activity center and the UI_World
        // window becomes active.
        ExampleHost.Call(wnd.transform.Find("m_ActivityContent/m_StarDance").gameObject, "OnClickIntoStarDance", null);
        Assert.False(wnd.gameObject.activeSelf);
        Assert.True(Active("UIManager/UI_World"));
    }

    [Fact]
    public void OutfitPageKeepsWellFormedItemsOnly()
    {
        // No default cloths (an earlier test's login left its own, whose item rows are gone).
        ItemBagLogic.Instance.InitDefaultEquip(new Dictionary<EItemType, int>(), new Dictionary<EItemType, int>());
        // The entry "x,1,0" has an id that is not a number. It is logged and its slot stays
        // hidden, while 1001 fills the first slot.
        StaticDataVisitor.Instance.SetTable(typeof(MallRecommendConf), new[] { Row<MallRecommendConf>("Id", 1, "FemaleItemList", "1001,1,0|x,1,0", "MaleItemList", "", "BackgroundName", "", "BackgroundPath", "bg") });
        ActivityCenterMallRecommend page = Make<ActivityCenterMallRecommend>();
        Transform container = page.transform.Find("m_ItemContainer");
        // The item slots already exist under the container before InitUI, so they are captured
        // first and checked after the load frames.
        MallRecommendItem[] items = container.Cast<Transform>().Select(t => t.GetComponent<MallRecommendItem>()).ToArray();
        page.InitUI();
        EngineLoop.RunFrames(5);

        Assert.Contains("Parse ItemId Error:x", m_Logs);
        Assert.True(items[0].gameObject.activeSelf);
        Assert.Equal(1001, items[0].m_ItemId);
        Assert.False(items[1].gameObject.activeSelf);
    }

    [Fact]
    public void OutfitPageLeftWhileTheOtherModelBuildsTakesDownTheLoading()
    {
        // The male model wears a default coat, whose load takes a frame.
        Table(Row<ItemStaticData>(10102, "Type", (int)EItemType.Cloth_Coat, "ModuleName", "coat_b"));
        ItemBagLogic.Instance.InitDefaultEquip(new Dictionary<EItemType, int> { { EItemType.Cloth_Coat, 10102 } }, new Dictionary<EItemType, int>());
        StaticDataVisitor.Instance.SetTable(typeof(MallRecommendConf), new[] { Row<MallRecommendConf>("Id", 2, "FemaleItemList", "", "MaleItemList", "", "BackgroundName", "", "BackgroundPath", "bg") });
        ActivityCenterMallRecommend page = Make<ActivityCenterMallRecommend>();
        page.InitUI();
        EngineLoop.RunFrames(5);
        GameObject loading = CommonUI.Instance.LoadingControl.gameObject;

        page.OnClickBoyButton();
        // Switching to the other model shows the shared loading control. Deactivating the page
        // must take it down, or it would stay up.
        Assert.True(loading.activeSelf);
        page.gameObject.SetActive(false);
        Assert.False(loading.activeSelf);
    }

    [Fact]
    public void ChestRowPerTargetOfTheStateNotice()
    {
        SetActivities(ACTIVITY_STATUS_TYPE.OPENING, Row<ActivityStaticData>("Id", 501, "ActivityType", ACTIVITY_TYPE.DiscountGiftPackage));
        UIManager.ShowUISync(EWndID.UI_ActivityCenter, new Dictionary<string, int> { { "SelectedActivity", 501 } });
        ActivityChest page = UIManager.uimanager.GetUIWnd(EWndID.UI_ActivityCenter).GetComponentInChildren<ActivityChest>();
        PlayerActivityDiscountGiftPackageStateNtf ntf = new PlayerActivityDiscountGiftPackageStateNtf();
        ntf.targets.AddRange(new[] { new DiscountGiftPackageTarget { status = ACTIVITY_TARGET_STATUS_TYPE.COMPLETED }, new DiscountGiftPackageTarget(), new DiscountGiftPackageTarget() });
        ntf.targets[0].items.Add(new ActivityClaimedItem { itemId = 3, itemCount = 40 });
        GameHarness.Dispatch(ProtoID.CMD_PLAYER_ACTIVITY_DiscountGiftPackage_State_Ntf, ntf);

        Transform rows = page.transform.Find("m_LayOutGroup");
        // There is one row per target in the notice, even for the two targets left at their
        // default values. Only the COMPLETED one can be received.
        Assert.Equal(3, rows.childCount);
        Assert.Equal("40", TextOf(rows.GetChild(0).Find("m_ItemContainer").GetChild(0), "m_CountText"));
        Assert.True(Part<Button>(rows.GetChild(0), "m_ReceiveBtn").interactable);
        Assert.False(Part<Button>(rows.GetChild(1), "m_ReceiveBtn").interactable);
        Assert.False(CommonUI.Instance.NetWaitControl.gameObject.activeSelf);
    }

    [Fact]
    public void ScriptedDisplayPrizesNameTheirSubtype_AnUnknownReplyIsSkipped()
    {
        SetActivities(ACTIVITY_STATUS_TYPE.OPENING, Row<ActivityStaticData>("Id", 601, "ActivityType", ACTIVITY_TYPE.TotalOnlineGift));
        Table(Row<ItemStaticData>(40001));
        // The script pushes an unknown message first. The server skips it with a log line, and the
        // notice after it is still delivered.
        List<string> log = ScriptServer.Connect(ScriptServer.Script("{ \"push\": [ { \"message\": \"NoSuchNtf\" }, { \"message\": \"PlayerActivityTotalOnlineGiftStateNtf\", \"fields\": { " +
            "\"vipItems\": [ { \"$type\": \"GameNormalItem\", \"catalog\": \"Equip\", \"itemId\": 40001, \"quantity\": 3 } ], " +
            "\"commonItems\": [ { \"$type\": \"GameResourceItem\", \"type\": \"CurrencyG\", \"amount\": 1234 } ] } } ] }"));
        ScriptServer.DispatchUntil((ushort)ProtoID.CMD_PLAYER_ACTIVITY_TotalOnlineGift_STATE_NTF);
        ScriptServer.Disconnect();
        ActivityOnlinePackage page = Make<ActivityOnlinePackage>(601);
        page.InitUI();

        Transform prizes = page.transform.Find("m_DisplayItemGroup");
        // The item prize shows its quantity followed by the All_One tip text. The resource prize
        // shows only its amount.
        Assert.Equal("3" + SystemTips.GetTipsContent("All_One"), TextOf(prizes.GetChild(0), "m_Duration"));
        Assert.Equal("1234", TextOf(prizes.GetChild(1), "m_Duration"));
        Assert.Contains("GameServer skipped reply NoSuchNtf: no such message", log);
    }

    [Fact]
    public void OnlineGiftRowsShowClaimedPrizeAndCountDown()
    {
        SetActivities(ACTIVITY_STATUS_TYPE.OPENING, Row<ActivityStaticData>("Id", 601, "ActivityType", ACTIVITY_TYPE.TotalOnlineGift));
        StaticDataVisitor.Instance.SetTable(typeof(TotalOnlineGiftConf), new[] { Row<TotalOnlineGiftConf>("Id", 1, "TotalOnlineTime", 30), Row<TotalOnlineGiftConf>("Id", 2, "TotalOnlineTime", 60), Row<TotalOnlineGiftConf>("Id", 3, "TotalOnlineTime", 90) });
        PlayerActivityTotalOnlineGiftStateNtf ntf = new PlayerActivityTotalOnlineGiftStateNtf { activityId = 601, countdownTargetId = 2, curOnlineSeconds = 3725 };
        ntf.targets.Add(new TotalOnlineGiftTarget { targetId = 1, status = ACTIVITY_TARGET_STATUS_TYPE.CLAIMED });
        ntf.targets[0].items.AddRange(new[] { new ActivityClaimedItem { itemId = 3, itemCount = 50 }, new ActivityClaimedItem() });
        ntf.targets.Add(new TotalOnlineGiftTarget { targetId = 2, status = ACTIVITY_TARGET_STATUS_TYPE.NOTCOMPLETED });
        // A claimed target may list its common prize alone.
        ntf.targets.Add(new TotalOnlineGiftTarget { targetId = 3, status = ACTIVITY_TARGET_STATUS_TYPE.CLAIMED, items = { new ActivityClaimedItem { itemId = 3, itemCount = 20 } } });
        GameHarness.Dispatch(ProtoID.CMD_PLAYER_ACTIVITY_TotalOnlineGift_STATE_NTF, ntf);
        ActivityOnlinePackage page = Make<ActivityOnlinePackage>(601);
        page.InitUI();

        Transform rows = page.transform.Find("m_ActivityElemGroup");
        // Target 1 is CLAIMED and shows its first prize, count 50. The empty second item adds
        // nothing to the checks.
        Assert.Equal("All_HaveGet", TextOf(rows.GetChild(0), "m_CountDownTime"));
        Assert.Equal("50", TextOf(rows.GetChild(0), "m_CommonItem/m_Duration"));
        // Target 2 is the countdown target; 01:02:05 is 3725 seconds written as hours, minutes and
        // seconds. After 31 frames the harness clock has moved one second on.
        Assert.Equal("01:02:05", TextOf(rows.GetChild(1), "m_CountDownTime"));
        Assert.Equal("20", TextOf(rows.GetChild(2), "m_CommonItem/m_Duration"));
        EngineLoop.RunFrames(31);
        Assert.Equal("01:02:04", TextOf(rows.GetChild(1), "m_CountDownTime"));

        GameHarness.Dispatch(ProtoID.CMD_PLAYER_ACTIVITY_ClaimReward_Rsp, new PlayerActivityClaimRewardRsp { targetId = 2 });
        ntf.targets[1].status = ACTIVITY_TARGET_STATUS_TYPE.CLAIMED;
        ntf.targets[1].items.AddRange(ntf.targets[0].items);
        GameHarness.Dispatch(ProtoID.CMD_PLAYER_ACTIVITY_TotalOnlineGift_STATE_NTF, ntf);
        // After the claim reply and the new notice, the row's prize content starts at scale 0 and
        // reaches full scale within 12 frames.
        Assert.Equal(0f, rows.GetChild(1).Find("m_CommonItem/m_Content").localScale.x);
        EngineLoop.RunFrames(12);
        Assert.Equal(Vector3.one, rows.GetChild(1).Find("m_CommonItem/m_Content").localScale);
    }

    [Fact]
    public void ClaimRowsSendTheirTarget_RewardRowShowsWholeHours()
    {
        // Port 0 lets the system pick a free loopback port. The accepted stream is read directly
        // to decode each frame the client sends.
        TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
        listener.Start();
        ClientNet.ConnectServer("127.0.0.1", ((IPEndPoint)listener.LocalEndpoint).Port);
        NetworkStream server = listener.AcceptTcpClient().GetStream();
        ScriptServer.Next();

        ActivityElem7DaysTarget target = Make<ActivityElem7DaysTarget>();
        // FemaleRewardItem "30001,2,0" gives one reward item with count 2.
        target.RefreshUI(Row<SevenDayTargetConf>("Id", 7, "ActivityId", 701, "FemaleRewardItem", "30001,2,0"));
        Assert.Equal("2", TextOf(target, "m_ItemContainer/m_RewardItemPrefab(Clone)/m_CountText"));
        target.RefreshUI(ACTIVITY_TARGET_STATUS_TYPE.COMPLETED);
        Assert.True(target.GetReceiveBtn().interactable);
        ExampleHost.Click(target.GetReceiveBtn().gameObject);
        PlayerActivityClaimRewardReq req = (PlayerActivityClaimRewardReq)ProtoTable.ReadFrame(server).GetBody();
        // The request carries the row's ActivityId and Id, not a page id.
        Assert.Equal((701, 7), (req.activityId, req.targetId));

        Table(Row<OnlineRewardStaticData>("Id", 8, "ActivityId", 801, "BeginTime", "2024-05-01 09:30", "EndTime", "11:00"), Row<OnlineRewardStaticData>("Id", 9, "ActivityId", 802));
        PlayerActivityOnlineRewardStateNtf state = new PlayerActivityOnlineRewardStateNtf();
        state.targets[8] = EOnlineRewardState.CanGetReward;
        GameHarness.Dispatch(ProtoID.CMD_PLAYER_ACTIVITY_OnlineReward_State_Ntf, state);
        ActivityOnlineReward page = Make<ActivityOnlineReward>(801);
        page.InitUI();
        // Only online reward row 8 belongs to activity 801.
        Assert.Equal(1, page.transform.Find("m_ElemGroup").childCount);
        OnlineDayRewardElem reward = page.GetComponentInChildren<OnlineDayRewardElem>();
        // A BeginTime of 09:30 is shown as 9:00:00, so only whole hours are kept.
        Assert.Equal("<color=#00FF00FF>9:00:00 - 11:00:00</color>", TextOf(reward, "m_Time"));
        foreach (string prizes in new[] { "1,10|2,20|3,30", "1,10", "1,10|2,20" })
            reward.InitUI(Row<OnlineRewardStaticData>("Id", 8, "ActivityId", 801, "RewardResource", prizes));
        // The three InitUI calls use 3, then 1, then 2 prizes. Only two reward items remain
        // active, so each refresh drops the extras.
        Assert.Equal(new[] { "10", "20" }, reward.GetComponentsInChildren<ActivityRewardItem>().Select(prize => TextOf(prize, "m_CountText")));
        ExampleHost.Click(reward.transform.Find("m_ReceiveBtn").gameObject);
        req = (PlayerActivityClaimRewardReq)ProtoTable.ReadFrame(server).GetBody();
        Assert.Equal((801, 8), (req.activityId, req.targetId));

        ActivityChestElem chest = Make<ActivityChestElem>();
        // The second argument is the activity id that the receive button sends, together with the
        // target's own id, 11.
        chest.SetNeedFactor(null, 501);
        chest.Refresh(new DiscountGiftPackageTarget { targetId = 11, status = ACTIVITY_TARGET_STATUS_TYPE.COMPLETED });
        ExampleHost.Click(chest.transform.Find("m_ReceiveBtn").gameObject);
        req = (PlayerActivityClaimRewardReq)ProtoTable.ReadFrame(server).GetBody();
        Assert.Equal((501, 11), (req.activityId, req.targetId));

        ClientNet.DisconnectServer();
        listener.Stop();
        ScriptServer.Next();
    }

    [Fact]
    public void SecretZoneRefusesWrongCardCount_NoKeyOffersItsGood_OneCardReplyRefreshesThatCard_CloseHides()
    {
        ExampleHost.Click(GameObject.Find("UIManager/UI_World/SecretZone"));
        SecretZoneControl ctrl = GameObject.Find("UIManager/UI_World/SecretZonePanel").GetComponent<SecretZoneControl>();
        PlayerActivitySecretZoneStateNtf ntf = new PlayerActivitySecretZoneStateNtf { SecretZoneItemId = 30001 };
        for (int i = 0; i < 9; i++)
            ntf.cards.Add(new SecretZoneCard());
        GameHarness.Dispatch(ProtoID.CMD_PLAYER_ACTIVITY_SecretZone_State_Ntf, ntf);
        // Nine cards are rejected with a log message. A tenth card is added before the notice is
        // sent again.
        Assert.Contains("Secret zone : Invalid card count !", m_Logs);

        ntf.cards.Add(new SecretZoneCard());
        GameHarness.Dispatch(ProtoID.CMD_PLAYER_ACTIVITY_SecretZone_State_Ntf, ntf);
        Table(Row<ItemStaticData>("Id", 30001, "Name", "Key"));
        MallGoodsListRsp list = new MallGoodsListRsp();
        list.goods.Add(new MomoGoods { Id = 71, itemId = 30001, listTimerOrCountData = { new MomoGoodsPrice { price = 20 } } });
        GameHarness.Dispatch(ProtoID.CMD_MALL_GOODS_LIST_RSP, list);
        ctrl.transform.Find("m_View/m_ItemList_2").GetComponent<SecretZoneCardItem>().OnClick();
        // Without a key the card tap opens a tip. It names the key item, a needed count of 1, and
        // the mall price of 20 from the goods list.
        Assert.Equal(SystemTips.GetTipsContent(ETipsCode.SecretZone_NeedBuyItem, "Key", "1", "20"), TextOf(CommonUI.Instance.TipsBox, "Text"));
        PlayerActivitySecretZoneDrawRsp rsp = new PlayerActivitySecretZoneDrawRsp { drawType = 1 };
        rsp.cardList.Add(3);
        rsp.cards.Add(new SecretZoneCard { isOpen = true, itemId = 5, itemCount = 2 });
        // The reply names card 3 only, so that card alone turns face up with its count. Card 4
        // keeps its back.
        GameHarness.Dispatch(ProtoID.CMD_PLAYER_ACTIVITY_SecretZone_Draw_Rsp, rsp);

        Transform card = ctrl.transform.Find("m_View/m_ItemList_3");
        Assert.False(card.Find("m_Back").gameObject.activeSelf);
        Assert.Equal("2", TextOf(card, "m_CountText"));
        Assert.True(ctrl.transform.Find("m_View/m_ItemList_4/m_Back").gameObject.activeSelf);
        Button close = Part<Button>(ctrl, "m_View/m_CloseBtn");
        // The close button is not interactable right after the draw. RunUntil advances frames
        // until it is.
        Assert.True(EngineLoop.RunUntil(() => close.interactable));
        ExampleHost.Click(close.gameObject);
        Assert.False(ctrl.gameObject.activeSelf);
    }
}

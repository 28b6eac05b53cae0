/*
 * Tests the couple date feature: the entry screen, the candidate list and invites, the love-point
 * shop, the dating view's countdowns, and the world entry button with its invitation panel. The
 * constructor logs in a female player with 120 love points, opens activity 1601 and clicks the
 * world hub button to show the entry screen. Some tests replay a script through ScriptServer.
 * Others connect the client to a loopback TcpListener and read the frames it writes. Dispose
 * resets the date data, the tables and the login flag before the harness is disposed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using ClientDataModel;
using Protocols;
using Protocols.Error;
using StaticData;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[Collection("ClientNet")]
public class CoupleDateTests : IDisposable
{
    const string Wnd = "UIManager/UI_CoupleDate/";
    /// <summary>
    /// Each test instance gets its own harness, which is disposed last in Dispose.
    /// </summary>
    readonly GameHarness m_Game = new GameHarness();

    static T At<T>(string path) where T : Component
    {
        return GameObject.Find(Wnd + path).GetComponent<T>();
    }

    /// <summary>Logged in with 120 love points and the date event open; the hub button shows the entry screen.</summary>
    public CoupleDateTests()
    {
        LogIn(new ActivitySetting { loverDate = new LoverDateSetting { greetingTimes = 3, activityOpenLevel = 10 } }, "Sex", "2", "LoveValue", "120");
        StaticDataVisitor.Instance.SetTable(typeof(ActivityStaticData), new[] { Row<ActivityStaticData>("Id", 1601, "ActivityType", ACTIVITY_TYPE.CoupleDate) });
        StaticDataVisitor.Instance.SetTable(typeof(LoverDateExchangeConf), new[] {
            Row<LoverDateExchangeConf>("Id", 1, "Items", "30001,1,604800", "LoveValue", 50), Row<LoverDateExchangeConf>("Id", 2, "Items", "40001,1", "LoveValue", 500) });
        StaticDataVisitor.Instance.SetTable(typeof(ItemStaticData), new[] {
            Row<ItemStaticData>("Id", 30001, "Name", "Rose Hat", "Type", (int)EItemType.Cloth_Head, "ModuleName", "rose_hat"), Row<ItemStaticData>("Id", 40001, "Name", "Ring") });
        PlayerActivityListStateNtf list = new PlayerActivityListStateNtf();
        list.activityList.Add(new PlayerActivityStatus { activityId = 1601, activityStatus = ACTIVITY_STATUS_TYPE.OPENING });
        GameHarness.Dispatch(ProtoID.CMD_PLAYER_ACTIVITY_LIST_STATE_NTF, list);
        ExampleHost.Click(GameObject.Find("UIManager/UI_World/CoupleDate"));
    }

    public void Dispose()
    {
        // The date state and status live in the activity singleton, so both are reset, or the next
        // test would open on the dating view.
        ActivityLogic.Instance.GetActivityData().LoveDateData.SetState(new PlayerLoverDateStateNtf());
        ActivityLogic.Instance.GetActivityData().CoupleDateData.Status = EDateStatus.DateStatusNone;
        foreach (Type table in new[] { typeof(ActivityStaticData), typeof(LoverDateExchangeConf), typeof(ItemStaticData) })
            StaticDataVisitor.Instance.SetTable(table, new object[0]);
        LoginLogic.loginLogic.IsLoginSuccess = false;
        m_Game.Dispose();
    }

    [Fact]
    public void NoPlayersBox_LevelBubble_AloneListsCandidatesByName_ChoosingOneInvites_DateStateOpensMain()
    {
        Assert.True(At<Button>("m_IdentifyView/m_SingleBtn").interactable);
        Assert.True(At<Toggle>("m_IdentifyView/m_Toggle").interactable);
        Assert.False(At<Toggle>("m_IdentifyView/m_Toggle").isOn);
        Assert.False(At<Button>("m_IdentifyView/m_CoupleBtn").interactable);
        Assert.Equal(SystemTips.GetIntroContent("Couple_LoveDateRule"), At<Text>("m_IdentifyView/m_DetailText").text);

        // An empty candidate list posts a tips box. A level error code posts a bubble instead.
        GameHarness.Dispatch(ProtoID.CMD_PLAYER_LOVER_DATE_LIST_RSP, new PlayerLoverDateListRsp());
        Assert.Equal("暂时没有可以约会的玩家", GameHarness.TextOf("CommonUI/TipsBox/Text"));
        GameHarness.Dispatch(ProtoID.CMD_PLAYER_LOVER_DATE_LIST_RSP, new PlayerLoverDateListRsp { code = ErrorID.CoupleDateLevelNotEnough });
        Assert.Equal("10级才能参加约会", LastBubble());

        // The script answers the list request with Ann and Bob. Inviting Bob sends an invite
        // request, which the returned log records, and the scripted state notice opens the main
        // view.
        List<string> log = ScriptServer.Connect("couple.json");
        At<CoupleIdentifyView>("m_IdentifyView").OnClickSingleBtn();
        ScriptServer.DispatchUntil((ushort)ProtoID.CMD_PLAYER_LOVER_DATE_LIST_RSP);
        Transform rows = GameObject.Find(Wnd + "m_IdentifyView/m_SelectCoupleView/m_ItemRoot").transform;
        Assert.Equal(new[] { "Ann", "Bob" }, rows.Cast<Transform>().Select(row => TextOf(row, "m_NameText")));
        ExampleHost.Click(rows.GetChild(1).Find("m_InviteBtn").gameObject);
        ScriptServer.DispatchUntil((ushort)ProtoID.CMD_PLAYER_LOVER_DATE_STATE_NTF);
        ScriptServer.Disconnect();
        Assert.Contains("GameServer received PlayerLoverDateInviteReq", log);
        Assert.True(Active(Wnd + "m_MainView"));
        Assert.False(Active(Wnd + "m_IdentifyView"));
    }

    [Fact]
    public void ShopRowsPerConf_ExchangeConfirmsAndSends_ShortfallSendsNothing()
    {
        // Port 0 lets the system pick a free port, which is read back for the client to connect
        // to.
        TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
        listener.Start();
        ClientNet.ConnectServer("127.0.0.1", ((IPEndPoint)listener.LocalEndpoint).Port);
        NetworkStream server = listener.AcceptTcpClient().GetStream();
        // The test waits until the client has taken its first message off the connection before
        // using it.
        while (ClientNet.GetMessage() == null)
            System.Threading.Thread.Sleep(5);

        At<CoupleIdentifyView>("m_IdentifyView").OnClickExchangeBtn();
        EngineLoop.RunFrames(5);
        // The shop shows the 120 love points set at login.
        Assert.Equal("120", At<Text>("m_CoupleExchangeView/m_LoveValue").text);
        Transform rows = GameObject.Find(Wnd + "m_CoupleExchangeView/m_ItemContainer").transform;
        Assert.Equal(new[] { "Rose Hat", "50", "7天" }, new[] { "m_TxtName", "m_TxtPrice", "m_LeftTime" }.Select(f => rows.GetChild(0).Find(f).GetComponent<Text>().text));
        Assert.True(rows.GetChild(0).Find("m_TryOffButton").gameObject.activeSelf);
        Assert.Equal("500", rows.GetChild(1).Find("m_TxtPrice").GetComponent<Text>().text);
        Assert.False(rows.GetChild(1).Find("m_TryOffButton").gameObject.activeSelf);

        rows.GetChild(0).GetComponent<CoupleMallItem>().OnClickExchangeBtn();
        Assert.Equal("确定兑换Rose Hat吗？", GameHarness.TextOf("CommonUI/TipsBox/Text"));
        ExampleHost.Click(GameObject.Find("CommonUI/TipsBox/Yes"));
        Assert.Equal(1, ((PlayerDateLoveValueExchangeReq)ProtoTable.ReadFrame(server).GetBody()).confId);
        // The server's reply of 70 (120 less the hat's 50) arrives over the network, so the test
        // waits for the label instead of reading it at once.
        ProtoTable.WriteFrame(server, new PlayerDateLoveValueExchangeRsp { loveValue = 70 });
        Assert.True(GameHarness.WaitFor(() => At<Text>("m_CoupleExchangeView/m_LoveValue").text == "70"));

        // 70 is short of the ring's 500. A bubble is shown, and after a short wait no bytes have
        // reached the server.
        rows.GetChild(1).GetComponent<CoupleMallItem>().OnClickExchangeBtn();
        Assert.Equal("爱心值不足", LastBubble());
        System.Threading.Thread.Sleep(50);
        Assert.False(server.DataAvailable);
        // The test waits for the disconnected notice before stopping the listener so the client is
        // not left reading a dead socket.
        ClientNet.DisconnectServer();
        ScriptServer.DispatchUntil(ProtoIDReserve.CMD_SERVER_DISCONNECTED);
        listener.Stop();
    }

    [Fact]
    public void DateStateWithSuitOpensTaskTab_CountdownToEventEnd_FirstGreetingBackToOutfitTab_ShopTimeLeft()
    {
        // Half a second over, so the labels read whole seconds while the test runs.
        DateTime now = ServerTime.Instance.CurServerTime;
        // 3661.5 seconds reads as 01:01:01 and 7322.5 as 02:02:02. A nonzero selfSuitId is the
        // case that opens the task tab.
        GameHarness.Dispatch(ProtoID.CMD_PLAYER_LOVER_DATE_STATE_NTF, new PlayerLoverDateStateNtf { status = ELoveDateStatus.Dating,
            lover = new LoverInfo { roleId = 9005, name = "Eve" }, selfSuitId = 7, leftGreetingTimes = 3,
            activityEndTime = now.AddSeconds(3661.5), exchangeEndTime = now.AddSeconds(7322.5) });
        // A frame of just over a second gives the countdown labels a tick to fill in.
        EngineLoop.RunFrame(1.1f);
        CoupleDateMainView main = At<CoupleDateMainView>("m_MainView");
        Assert.False(Active(Wnd + "m_IdentifyView"));
        Assert.True(Active(Wnd + "m_MainView/m_CoupleTaskView"));
        // All ten texts in the main view show the event countdown.
        Assert.Equal(Enumerable.Repeat("01:01:01", 10), main.GetComponentsInChildren<Text>().Select(text => text.text));

        // After the first greeting, the view goes back to the outfit tab.
        GameHarness.Dispatch(ProtoID.CMD_PLAYER_LOVE_GREETING_RSP, new PlayerLoveGreetingRsp { leftGreetingTimes = 2 });
        Assert.True(Active(Wnd + "m_MainView/m_SelectClothView"));
        Assert.False(Active(Wnd + "m_MainView/m_CoupleTaskView"));

        main.transform.parent.GetComponentInChildren<CoupleIdentifyView>(true).OnClickExchangeBtn();
        EngineLoop.RunFrame(1.1f);
        // The shop counts down to exchangeEndTime rather than the event end.
        Assert.Equal("兑换剩余时间 : 02:02:02", TextOf(Wnd + "m_CoupleExchangeView/m_TimeText"));
    }

    [Fact]
    public void WorldEntryFollowsActivity_InvitationShowsInPanelAndIsAnswered_PulsesWhileInvited()
    {
        const string Entry = "UIManager/UI_World/CoupleDate";
        Transform bg = GameObject.Find(Entry + "/m_Bg").transform;
        TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
        listener.Start();
        ClientNet.ConnectServer("127.0.0.1", ((IPEndPoint)listener.LocalEndpoint).Port);
        NetworkStream server = listener.AcceptTcpClient().GetStream();
        // 3725.5 seconds reads as 01:02:05 on the world entry.
        GameHarness.Dispatch(ProtoID.CMD_PLAYER_LOVER_DATE_STATE_NTF, new PlayerLoverDateStateNtf { activityEndTime = ServerTime.Instance.CurServerTime.AddSeconds(3725.5) });
        EngineLoop.RunFrame(1.1f);
        Assert.Equal("01:02:05", TextOf(Entry + "/m_Text"));

        GameHarness.Dispatch(ProtoID.CMD_PLAYER_LOVER_DATE_INVITE_NTF, new PlayerLoverDateInviteNtf { lover = new LoverInfo { roleId = 9003, name = "Cid" } });
        Assert.Equal("Cid", TextOf("CommonUI/LoveInvite/m_NameText"));
        EngineLoop.RunFrame(1.1f);
        EngineLoop.RunFrames(3);
        // While an invitation is pending, the entry's background is scaled away from one.
        Assert.NotEqual(Vector3.one, bg.localScale);
        ExampleHost.Click(GameObject.Find("CommonUI/LoveInvite/m_AcceptBtn"));
        Assert.False(Active("CommonUI/LoveInvite"));
        ProtoBody answer;
        // Frames sent earlier are skipped until the answer request arrives. It must carry the
        // inviter's id and accept.
        do answer = ProtoTable.ReadFrame(server).GetBody(); while (!(answer is PlayerLoverDateInviteAnswerReq));
        Assert.Equal(9003UL, ((PlayerLoverDateInviteAnswerReq)answer).roleId);
        Assert.True(((PlayerLoverDateInviteAnswerReq)answer).accept);
        EngineLoop.RunFrame(1.1f);
        // Once answered, the background scale returns to one.
        Assert.Equal(Vector3.one, bg.localScale);

        PlayerActivityListStateNtf list = new PlayerActivityListStateNtf();
        list.activityList.Add(new PlayerActivityStatus { activityId = 1601, activityStatus = ACTIVITY_STATUS_TYPE.UNOPENED });
        GameHarness.Dispatch(ProtoID.CMD_PLAYER_ACTIVITY_LIST_STATE_NTF, list);
        EngineLoop.RunFrame(1.1f);
        // An unopened activity shows its upcoming label in place of the countdown. Once it is
        // closed, the entry is hidden.
        Assert.Equal("即将开启", TextOf(Entry + "/m_Text"));
        list.activityList[0].activityStatus = ACTIVITY_STATUS_TYPE.CLOSED;
        GameHarness.Dispatch(ProtoID.CMD_PLAYER_ACTIVITY_LIST_STATE_NTF, list);
        EngineLoop.RunFrame(1.1f);
        Assert.False(Active(Entry));
        ClientNet.DisconnectServer();
        ScriptServer.DispatchUntil(ProtoIDReserve.CMD_SERVER_DISCONNECTED);
        listener.Stop();
    }
}

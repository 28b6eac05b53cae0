using System;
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
        LoveDateData data = ActivityLogic.Instance.GetActivityData().LoveDateData;
        data.status = ELoveDateStatus.Init;
        data.dtActivityEndCountdown = default(DateTime);
        ActivityLogic.Instance.GetActivityData().CoupleDateData.Status = EDateStatus.DateStatusNone;
        foreach (Type table in new[] { typeof(ActivityStaticData), typeof(LoverDateExchangeConf), typeof(ItemStaticData) })
            StaticDataVisitor.Instance.SetTable(table, new object[0]);
        LoginLogic.loginLogic.IsLoginSuccess = false;
        m_Game.Dispose();
    }

    [Fact]
    public void EntryScreenAsksForCandidates_NoPlayersBox_LevelBubble()
    {
        Assert.True(At<Button>("m_IdentifyView/m_SingleBtn").interactable);
        Assert.True(At<Toggle>("m_IdentifyView/m_Toggle").interactable);
        Assert.False(At<Toggle>("m_IdentifyView/m_Toggle").isOn);
        Assert.False(At<Button>("m_IdentifyView/m_CoupleBtn").interactable);
        Assert.Equal(SystemTips.GetIntroContent("Couple_LoveDateRule"), At<Text>("m_IdentifyView/m_DetailText").text);

        ScriptServer.Connect("couple.json");
        At<CoupleIdentifyView>("m_IdentifyView").OnClickSingleBtn();
        ScriptServer.DispatchUntil((ushort)ProtoID.CMD_PLAYER_LOVER_DATE_LIST_RSP);
        ScriptServer.Disconnect();
        Assert.Equal("暂时没有可以约会的玩家", GameHarness.TextOf("CommonUI/TipsBox/Text"));

        GameHarness.Dispatch(ProtoID.CMD_PLAYER_LOVER_DATE_LIST_RSP, new PlayerLoverDateListRsp { code = ErrorID.CoupleDateLevelNotEnough });
        Assert.Equal("10级才能参加约会", LastBubble());
        GameHarness.Dispatch(ProtoID.CMD_PLAYER_LOVER_DATE_LIST_RSP, new PlayerLoverDateListRsp { total = 1, lovers = { new LoverInfo() } });
        Assert.True(At<SelectCoupleView>("m_IdentifyView/m_SelectCoupleView").gameObject.activeSelf);
    }

    [Fact]
    public void ShopRowsPerConf_ExchangeConfirmsAndSends_ShortfallSendsNothing()
    {
        TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
        listener.Start();
        ClientNet.ConnectServer("127.0.0.1", ((IPEndPoint)listener.LocalEndpoint).Port);
        NetworkStream server = listener.AcceptTcpClient().GetStream();
        while (ClientNet.GetMessage() == null)
            System.Threading.Thread.Sleep(5);

        At<CoupleIdentifyView>("m_IdentifyView").OnClickExchangeBtn();
        EngineLoop.RunFrames(5);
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
        ProtoTable.WriteFrame(server, new PlayerDateLoveValueExchangeRsp { loveValue = 70 });
        Assert.True(GameHarness.WaitFor(() => At<Text>("m_CoupleExchangeView/m_LoveValue").text == "70"));

        rows.GetChild(1).GetComponent<CoupleMallItem>().OnClickExchangeBtn();
        Assert.Equal("爱心值不足", LastBubble());
        System.Threading.Thread.Sleep(50);
        Assert.False(server.DataAvailable);
        listener.Stop();
    }

    [Fact]
    public void WhileDatingAloneOpensMainView_OutfitTab_CountdownToEventEnd()
    {
        LoveDateData data = ActivityLogic.Instance.GetActivityData().LoveDateData;
        data.status = ELoveDateStatus.Dating;
        data.selfSuitId = 0;
        // Half a second over, so the label reads whole seconds while the test runs.
        data.dtActivityEndCountdown = ServerTime.Instance.CurServerTime.AddSeconds(3661.5);
        CoupleDateMainView main = UIManager.uimanager.GetUIWnd(EWndID.UI_CoupleDate).GetComponentInChildren<CoupleDateMainView>(true);

        At<CoupleIdentifyView>("m_IdentifyView").OnClickSingleBtn();
        EngineLoop.RunFrames(31);
        Assert.True(main.gameObject.activeSelf);
        Assert.False(main.transform.parent.Find("m_IdentifyView").gameObject.activeSelf);
        Assert.True(main.transform.Find("m_SelectClothView").gameObject.activeSelf);
        Assert.False(main.transform.Find("m_CoupleTaskView").gameObject.activeSelf);
        Assert.Equal(Enumerable.Repeat("01:01:01", 10), main.GetComponentsInChildren<Text>().Select(text => text.text));
    }

    [Fact]
    public void MenuButtonPulsesBeforeOpening_CountsDown_PulsesBackgroundWhenInvited_HidesWhenClosed()
    {
        CoupleDateMenuBtn btn = new GameObject("MenuBtn").AddComponent<CoupleDateMenuBtn>();
        Transform bg = btn.transform.Find("m_Bg");
        btn.State = ECoupleDateMenuBtnState.OpenSoon;
        Assert.True(btn.gameObject.activeSelf);
        Assert.Equal("即将开启", btn.transform.Find("m_Text").GetComponent<Text>().text);
        btn.SetTimeText(3725);
        Assert.Equal("01:02:05", btn.transform.Find("m_Text").GetComponent<Text>().text);

        ActivityLogic.Instance.GetActivityData().CoupleDateData.Status = EDateStatus.DateStatusBeInvited;
        btn.State = ECoupleDateMenuBtnState.Opening;
        EngineLoop.RunFrames(3);
        Assert.NotEqual(Vector3.one, bg.localScale);

        btn.State = ECoupleDateMenuBtnState.Closed;
        Assert.False(btn.gameObject.activeSelf);
        Assert.Equal(Vector3.one, bg.localScale);
    }
}

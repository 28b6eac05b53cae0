/*
 * Drives the guild boss screens end to end over a real loopback socket. The constructor opens a
 * listener on a free port, connects ClientNet to it and keeps the accepted stream, so every
 * request the client sends can be read back in order with Sent, while server replies and notices
 * are fed in with Dispatch. Each test builds the views it needs, pushes phase notices and replies,
 * then checks the text, tips and requests that follow. Sent reads frames in the order they were
 * written, so a test must drain every request a step causes before it checks a later one. Dispose
 * tears down the UI, connection, tables and logic state so the next test in the shared collection
 * starts clean.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using Protocols;
using StaticData;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// Shares the ClientNet collection so xUnit never runs these tests alongside the others in it;
/// ClientNet and the main player are reached through statics.
/// </summary>
[Collection("ClientNet")]
public class GuildBossTests : IDisposable
{
    /// <summary>
    /// Port 0 lets the OS pick a free port, which the constructor reads back from LocalEndpoint.
    /// </summary>
    readonly TcpListener m_Listener = new TcpListener(IPAddress.Loopback, 0);
    /// <summary>
    /// Server side of the accepted connection; it is only read from, by Sent.
    /// </summary>
    readonly Stream m_Server;

    /// <summary>
    /// Polls ClientNet up to 500 times with 10 ms sleeps, about five seconds, until a message with
    /// the given id arrives. Messages with other ids seen on the way are taken and dropped. On
    /// timeout it returns without failing, so a later assertion is what reports the problem.
    /// </summary>
    static void WaitFor(ushort id)
    {
        // The sleep sits in the increment clause, so it runs after each failed poll and never
        // before the first.
        for (int i = 0; i < 500; i++, Thread.Sleep(10))
        {
            Protocol protocol = ClientNet.GetMessage();
            if (protocol != null && protocol.GetID() == id)
                return;
        }
    }

    /// <summary>
    /// The next request the client sent, as the server reads it.
    /// </summary>
    T Sent<T>() where T : ProtoBody
    {
        // Blocks until a whole frame arrives, or until the five-second ReadTimeout throws. The
        // cast throws InvalidCastException when the next request is of another type, which is how
        // the tests assert the order of requests.
        return (T)ProtoTable.ReadFrame(m_Server).GetBody();
    }

    /// <summary>
    /// Order matters here: the listener starts before ConnectServer, AcceptTcpClient blocks until
    /// the client's connect lands, and waiting for the connected notice consumes it before any test
    /// reads messages.
    /// </summary>
    public GuildBossTests()
    {
        m_Listener.Start();
        ClientNet.ConnectServer("127.0.0.1", ((IPEndPoint)m_Listener.LocalEndpoint).Port);
        m_Server = m_Listener.AcceptTcpClient().GetStream();
        // Bounds every Sent call, so a request that is never sent fails the test after five
        // seconds instead of hanging.
        m_Server.ReadTimeout = 5000;
        WaitFor(ProtoIDReserve.CMD_SERVER_CONNECTED);
        GamePlayer player = new GameObject("MainPlayer").AddComponent<GamePlayer>();
        // The main player starts in dance group 7; the first test sets the id to 0 to reach the
        // no-guild tip.
        player.PlayerAttr.AttrData = new PlayerAttrData { DanceGroupId = 7 };
        SetMain("s_MainPlayer", player);
        LogicManager.logicmanager.ReAwake();
        // Reward row 0 supplies the boss name, and the stage test expects Flame from it.
        Table(Row<GuildBossBossRewardConf>(0, "Name", "Flame", "Star", 3, "Egg", 1));
    }

    public void Dispose()
    {
        // UI goes first, then the connection, which counts as closed only once its notice arrives.
        // After that the listener stops, tables and per-feature logic state are cleared and the
        // statics are nulled, so no window, row or main player leaks into the next test.
        UIManager.DestroyAllUI();
        CommonUI.Instance.TipsBox.HideAllTipsBox(true);
        ClientNet.DisconnectServer();
        WaitFor(ProtoIDReserve.CMD_SERVER_DISCONNECTED);
        m_Listener.Stop();
        ClearTables();
        GuildBossLogic.Instance.ClearLogicData();
        ItemBagLogic.Instance.ClearLogicData();
        // Removes the tip format that the batch scout test adds to the shared error dictionary.
        LoginLogic.loginLogic.m_ErrorCodeDic.Remove("GuildBoss_BatchScoutCost");
        UnityEngine.Object.Destroy(GamePlayer.MainPlayer.gameObject);
        SetMain<GamePlayer>("s_MainPlayer", null);
        // Only the report test creates a GameMain, so it may be absent.
        if (GameMain.maingame != null)
            UnityEngine.Object.Destroy(GameMain.maingame.gameObject);
        SetMain<GameMain>("s_MainGame", null);
    }

    /// <summary>
    /// Puts the boss in its Start phase, opens the window and then feeds the stage reply. Opening
    /// the window makes the client send the stage request and the report request, and callers read
    /// or drain these with two Sent calls before reading anything later.
    /// </summary>
    static GuildBossControl OpenStage(GuildBossPlayerOpenBossStageUiRsp rsp)
    {
        Dispatch(ProtoID.CMD_GUILDBOSS_PHASE_NTF, new GuildBossPhaseNtf { Phase = GuildBossPhase.Start });
        UIManager.ShowUISync(EWndID.UI_GuildBoss);
        Dispatch(ProtoID.CMD_GUILDBOSS_PLAYER_OPEN_BOSS_STAGE_UI_RSP, rsp);
        return (GuildBossControl)UIManager.uimanager.GetUIWnd(EWndID.UI_GuildBoss);
    }

    [Fact]
    public void SelectBossReplyShowsUnselectView_ScoutReplyRefreshesPrepare_WithoutGuildTipsAndStaysOnWorld()
    {
        // The box is made by hand, so the test deactivates and destroys it at the end.
        GBossBox box = new GameObject("GBossBox").AddComponent<GBossBox>();
        Dispatch(ProtoID.CMD_GUILDBOSS_PHASE_NTF, new GuildBossPhaseNtf { Phase = GuildBossPhase.SelectBoss });
        // Entering the SelectBoss phase alone makes the client ask for the select UI.
        Assert.IsType<GuildBossSelectBossOpenUiReq>(Sent<ProtoBody>());

        // IsSelect false means no boss has been chosen, so the unselect view is the one shown.
        Dispatch(ProtoID.CMD_GUILDBOSS_SELECT_BOSS_OPEN_UI_RSP, new GuildBossSelectBossOpenUiRsp { IsSelect = false });
        GBossUnSelectView unselect = box.GetComponentInChildren<GBossUnSelectView>();
        Assert.True(unselect.gameObject.activeInHierarchy);
        unselect.OnClickSelectBtn();
        Assert.Equal(SelectBossActor.All, Sent<GuildBossSelectBossReq>().Select);

        Dispatch(ProtoID.CMD_GUILDBOSS_PHASE_NTF, new GuildBossPhaseNtf { Phase = GuildBossPhase.Scount });
        Assert.IsType<GuildBossPrepareOpenUiReq>(Sent<ProtoBody>());
        Dispatch(ProtoID.CMD_GUILDBOSS_PREPARE_OPEN_UI_RSP, new GuildBossPrepareOpenUiRsp { IsBet = true, Scout = new ScoutInfo { ScoutCount = 2 } });
        GBossPrepareView prepare = box.GetComponentInChildren<GBossPrepareView>();
        Assert.Equal("2", TextOf(prepare, "m_ScoutCountText"));
        // EndTime is 3725.5 s ahead. 3725 s is 1 h 2 min 5 s, and the half second is dropped,
        // giving 01:02:05.
        Dispatch(ProtoID.CMD_GUILDBOSS_PLAYER_SCOUNT_RSP, new GuildBossPlayerScountRsp { Info = new ScoutInfo { ScoutCount = 5, EndTime = ServerTime.Instance.CurServerTime.AddSeconds(3725.5) } });
        Assert.Equal(("5", "01:02:05"), (TextOf(prepare, "m_ScoutCountText"), TextOf(prepare, "m_CountDownText")));

        // With the world window showing and the group id cleared, ShowView raises the no-guild
        // tip, and confirming it leaves the world window in place.
        UIManager.ShowUISync(EWndID.UI_World);
        GamePlayer.MainPlayer.PlayerAttr.AttrData.DanceGroupId = 0;
        box.ShowView();
        Assert.Equal("GuildBattle_NoGuildTip", TextOf(CommonUI.Instance.TipsBox, "Text"));
        CommonUI.Instance.TipsBox.transform.Find("OK").GetComponent<Button>().onClick.Invoke();
        Assert.True(UIManager.uimanager.IsUIShowing(EWndID.UI_World));
        UIManager.HideUI(EWndID.UI_World);
        // Sent returns frames in order, so sending a known request and reading it straight back
        // proves that ShowView without a guild queued nothing before it.
        ClientNet.SendMessage(new GuildBossPrepareOpenUiReq());
        Assert.IsType<GuildBossPrepareOpenUiReq>(Sent<ProtoBody>());
        box.gameObject.SetActive(false);
        UnityEngine.Object.Destroy(box.gameObject);
    }

    [Fact]
    public void BatchScoutShowsCostOfCount_YesSendsIt_CouponShortfallAsksAgain()
    {
        // Phase 1 pays with type 2 and phase 2 with type 1, both at 20 a scout. The res table
        // names row 2 M, and M is what phase 1's cost shows.
        Table(Row<GuildBossScountPhaseConf>(1, "PayType", 2, "CostMoneyNum", 20), Row<GuildBossScountPhaseConf>(2, "PayType", 1, "CostMoneyNum", 20));
        Table(Row<SpecialItemResStaticData>(2, "Res", "M"), Row<SpecialItemResStaticData>(3, "Res", "C"));
        // A bare {0} format makes the confirm text just the cost argument.
        LoginLogic.loginLogic.m_ErrorCodeDic["GuildBoss_BatchScoutCost"] = "{0}";
        BatchScoutView view = new GameObject("Scout").AddComponent<BatchScoutView>();
        TipsBoxControl box = CommonUI.Instance.TipsBox;

        // Five scouts at 20 each cost 100, shown as the res name M followed by *100.
        view.ShowVeiw(1, 5);
        Assert.Equal("5", TextOf(view, "m_CountText"));
        Assert.Equal("M*100", TextOf(view, "m_ScoutCostText"));
        view.OnConfirmBtnClick();
        box.transform.Find("Yes").GetComponent<Button>().onClick.Invoke();
        GuildBossPlayerScountReq req = Sent<GuildBossPlayerScountReq>();
        Assert.Equal(new[] { 1, 5 }, new[] { req.ScountType, req.times });

        // A requested 120 is clamped to the 99 shown.
        view.ShowVeiw(2, 120);
        Assert.Equal("99", TextOf(view, "m_CountText"));
        view.OnConfirmBtnClick();
        box.transform.Find("Yes").GetComponent<Button>().onClick.Invoke();
        // Phase 2's pay type ends in the coupon shortfall prompt. Confirming that prompt too still
        // sends the request, with the clamped 99.
        Assert.Equal("NotEnoughCoupon", TextOf(box, "Text"));
        box.transform.Find("Yes").GetComponent<Button>().onClick.Invoke();
        Assert.Equal(99, Sent<GuildBossPlayerScountReq>().times);
        UnityEngine.Object.Destroy(view.gameObject);
    }

    [Fact]
    public void StageShowsBloodOfStage_FightSpendsFightsThenBubbles()
    {
        // Stage 2 has 5000 blood. With 40 percent left, the bar reads 0.4 and the text reads
        // 2000/5000, from 5000 × 40 / 100.
        Table(Row<GuildBossStageConf>(2, "Blood", 5000));
        GuildBossControl wnd = OpenStage(new GuildBossPlayerOpenBossStageUiRsp { StageId = 2, LeftBloodPer = 40, FeeFightTimes = 1 });
        Assert.IsType<GuildBossPlayerOpenBossStageUiReq>(Sent<ProtoBody>());
        // The report tab's toggle, wired as its prefab does, asks for the stage's report.
        Assert.Equal(2, Sent<GuildBossOpenReportUiReq>().StageIndex);
        GBossFightView view = wnd.GetComponentInChildren<GBossFightView>();
        Assert.Equal(0.4f, view.transform.Find("m_BossBlood").GetComponent<Slider>().value, 3);
        Assert.Equal("2000/5000", TextOf(view, "m_BossBloodText"));
        Assert.Equal("Flame", TextOf(view, "m_BossNameText"));
        // Stages before the current one read 0 percent, the current one reads its reply value and
        // later ones read 100.
        Assert.Equal(new[] { 0, 40, 100 }, new[] { 1, 2, 3 }.Select(wnd.GetLeftBloodPerByStageId));

        ExampleHost.Click(view.transform.Find("m_StartFightBtn").gameObject);
        Assert.Equal(2, Sent<GuildBossPlayerFightReq>().StageId);
        // This reply spends the one fee fight, so the second click raises the insufficient-times
        // bubble.
        Dispatch(ProtoID.CMD_GUILDBOSS_PLAYER_FIGHT_RSP, new GuildBossPlayerFightRsp());
        ExampleHost.Click(view.transform.Find("m_StartFightBtn").gameObject);
        Assert.Equal("GuildBoss_ChallengeTimesInsufficient", LastBubble());
    }

    [Fact]
    public void StageReopenedWithLongerRankShowsEveryRankRow()
    {
        // Builds a stage-1 reply whose damage rank has one entry per value, in the given order.
        Func<int[], GuildBossPlayerOpenBossStageUiRsp> stage = damages =>
        {
            GuildBossPlayerOpenBossStageUiRsp rsp = new GuildBossPlayerOpenBossStageUiRsp { StageId = 1 };
            rsp.DamageRank.AddRange(damages.Select(damage => new Damager { DamageValue = damage }));
            return rsp;
        };
        // The rank goes 3, then 1, then 2 rows long. Only the last reply's rows may be active, so
        // rows left over from the longer first list must be hidden again and the reused ones
        // rebound.
        GuildBossControl wnd = OpenStage(stage(new[] { 900, 500, 100 }));
        Dispatch(ProtoID.CMD_GUILDBOSS_PLAYER_OPEN_BOSS_STAGE_UI_RSP, stage(new[] { 950 }));
        Dispatch(ProtoID.CMD_GUILDBOSS_PLAYER_OPEN_BOSS_STAGE_UI_RSP, stage(new[] { 990, 440 }));
        Transform rows = wnd.GetComponentInChildren<GBossFightView>().transform.Find("m_RankContainer");
        Assert.Equal(new[] { "990", "440" }, rows.Cast<Transform>().Where(row => row.gameObject.activeSelf).Select(row => TextOf(row, "m_DamageText")));
    }

    [Fact]
    public void ReportReplyShowsRateAndNoRank_ShareOncePerTenSeconds()
    {
        GuildBossControl wnd = OpenStage(new GuildBossPlayerOpenBossStageUiRsp { StageId = 1 });
        // Drains the stage and report requests made by opening the window.
        Sent<ProtoBody>();
        Sent<ProtoBody>();
        GBossReportView view = wnd.GetComponentInChildren<GBossReportView>();
        // The report lines lay out on the game object, as started.
        GameMain main = new GameObject("GameMain").AddComponent<GameMain>();
        main.enabled = false;
        SetMain("s_MainGame", main);
        // A kill-boss line for stage 1 fills the first report row with the kill text.
        GuildBossReportNtf ntf = new GuildBossReportNtf { StageIndex = 1 };
        ntf.report.Add(new BossReport { type = ReportType.KillBoss, RoleName = "Ann", StageIndex = 1 });
        Dispatch(ProtoID.CMD_GUILDBOSS_REPORT_NTF, ntf);
        // 12.3456 shows as 12.34%, so the rate is cut to two decimals rather than rounded. MyRank
        // -1 shows the no-rank text.
        GuildBossOpenReportUiRsp rsp = new GuildBossOpenReportUiRsp { StageIndex = 1, MyTotalDamgeValue = 80, MyTotalDamgeRate = 12.3456f, MyRank = -1 };
        rsp.rank.Add(new Damager { DamageValue = 650, DamageRate = 87.655f });
        Dispatch(ProtoID.CMD_GUILDBOSS_OPEN_REPORT_UI_RSP, rsp);
        Assert.Equal("12.34%", TextOf(view, "m_DamageRateText"));
        Assert.Equal("All_HasNot", TextOf(view, "m_DamageRankText"));
        Assert.Equal("87.65%", TextOf(view.transform.Find("m_ReportRankItemContainer").GetChild(0), "m_DamageRateText"));
        Assert.Equal("GuildBoss_ReportKillBoss", TextOf(view.transform.Find("m_ReportItemContainer").GetChild(0), "m_ReportText"));

        // The tips box is shared, so the same Yes button confirms every share.
        Button yes = CommonUI.Instance.TipsBox.transform.Find("Yes").GetComponent<Button>();
        ExampleHost.Click(view.transform.Find("m_SendReportBtn").gameObject);
        yes.onClick.Invoke();
        Assert.Equal(EChatChannel.DanceGroup, Sent<PlayerChatReq>().Channel);
        // A second share straight after the first is refused with the frequency bubble.
        ExampleHost.Click(view.transform.Find("m_SendReportBtn").gameObject);
        yes.onClick.Invoke();
        Assert.Equal("GuildBoss_WarReportsFrequently", LastBubble());
        // Runs frames until the ten-second wait has passed, after which sharing sends a chat
        // request again.
        EngineLoop.RunFrames(301);
        ExampleHost.Click(view.transform.Find("m_SendReportBtn").gameObject);
        yes.onClick.Invoke();
        Assert.IsType<PlayerChatReq>(Sent<ProtoBody>());
    }

    [Fact]
    public void ExchangeRecordLeavesTimes_SuccessTakesOne_ErrorShowsItsTip_ForeverEquipHeldIsRefused()
    {
        // Exchange 1 allows 3 times and gives item 900 as the male reward; item 900 has type 1.
        Table(Row<GuildBossFragmentExchangedConf>(1, "MaxExchangeTimes", 3, "MaleReward", "900,1,0"));
        Table(Row<ItemStaticData>(900, "Type", 1));
        GuildBossControl wnd = OpenStage(new GuildBossPlayerOpenBossStageUiRsp { StageId = 1 });
        Sent<ProtoBody>();
        Sent<ProtoBody>();
        wnd.OnClickExchangeBtn();
        Assert.IsType<GuildBossPlayerOpenRewardUiReq>(Sent<ProtoBody>());
        GuildBossPlayerOpenRewardUiRsp rsp = new GuildBossPlayerOpenRewardUiRsp();
        // One exchange already done leaves 3 − 1 = 2.
        rsp.ExchangeRewardRecord[1] = 1;
        Dispatch(ProtoID.CMD_GUILDBOSS_PLAYER_OPEN_REWARD_UI_RSP, rsp);
        FragmentExchangeElem row = wnd.transform.Find("m_FragmentExchangeInfo/m_RectTransform").GetComponentInChildren<FragmentExchangeElem>();
        Assert.EndsWith("2", TextOf(row, "m_LeftTimes"));

        // A success reply for id 1 takes one more, leaving 1.
        Dispatch(ProtoID.CMD_GUILDBOSS_PLAYE_EXCHANGE_RSP, new GuildBossPlayeExchangeRsp { ErrorCode = EGuildBossErrorCode.ERR_SUCCESS, Id = 1 });
        Assert.EndsWith("1", TextOf(row, "m_LeftTimes"));
        // Any other code shows that code as the tip text, here 5, and the count stays at 1.
        Dispatch(ProtoID.CMD_GUILDBOSS_PLAYE_EXCHANGE_RSP, new GuildBossPlayeExchangeRsp { ErrorCode = (EGuildBossErrorCode)5, Id = 1 });
        Assert.Equal("5", TextOf(CommonUI.Instance.TipsBox, "Text"));
        Assert.EndsWith("1", TextOf(row, "m_LeftTimes"));

        // The bag now holds one item 900 with leftTimes -1. The exchange check treats that as a
        // kept-forever item and refuses the click with its tip.
        ItemUpdateNtf bag = new ItemUpdateNtf();
        bag.items[900] = 1;
        bag.leftTimes[900] = -1;
        Dispatch(ProtoID.CMD_ITEM_UPDATE_NTF, bag);
        ExampleHost.Click(row.transform.Find("m_ExchangeButton").gameObject);
        Assert.Equal("GuildBoss_AlreadyHasForeverEquip", TextOf(CommonUI.Instance.TipsBox, "Text"));
    }
}

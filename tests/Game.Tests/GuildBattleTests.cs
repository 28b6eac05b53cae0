/*
 * Tests the guild battle windows against a main player built for the test: Ann, with role id 1001,
 * in guild 7. The player is set through GamePlayer's private static field before the logic manager
 * is re-awoken. Tests that need to see what the client sends run inside WithPeer, which connects
 * the client to a local TCP listener and hands the test a function that reads the next frame the
 * client wrote. Field and TextOf reach the components' private fields by name. Dispose puts back
 * the logic data, the error text, the saved location, the net wait overlay and the main player,
 * then runs a frame so the destroyed object is gone.
 */
using System;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using Protocols;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[Collection("ClientNet")]
public sealed class GuildBattleTests : IDisposable
{
    readonly GamePlayer m_Player;
    /// <summary>
    /// Captured at construction, so Dispose can restore the location a test changes.
    /// </summary>
    readonly EPlayerLocation m_Location = GlobalDefine.s_CurPlayerLocation;

    public GuildBattleTests()
    {
        m_Player = new GameObject("MainPlayer").AddComponent<GamePlayer>();
        m_Player.PlayerAttr.AttrData = new PlayerAttrData { RoleId = 1001, Name = "Ann", Sex = ESex.Female, DanceGroupId = 7 };
        SetMainPlayer(m_Player);
        // Runs after the main player is set.
        LogicManager.logicmanager.ReAwake();
    }

    public void Dispose()
    {
        GuildBattleLogic.Instance.ClearLogicData();
        LoginLogic.loginLogic.m_ErrorCodeDic.Remove("GuildBattle_ChallengeTimes");
        GlobalDefine.s_CurPlayerLocation = m_Location;
        CommonUI.Instance.NetWaitControl.StopWaiting();
        SetMainPlayer(null);
        UnityEngine.Object.Destroy(m_Player.gameObject);
        EngineLoop.RunFrame();
    }

    static void SetMainPlayer(GamePlayer player)
    {
        typeof(GamePlayer).GetField("s_MainPlayer", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, player);
    }

    /// <summary>
    /// Reads a non-public instance field declared on the owner's runtime type; private fields
    /// declared on base classes are not found this way.
    /// </summary>
    static T Field<T>(object owner, string name)
    {
        return (T)owner.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(owner);
    }

    static string TextOf(object owner, string name)
    {
        return Field<Text>(owner, name).text;
    }

    /// <summary>Runs body with ClientNet connected to a peer that reads what the client sends.</summary>
    static void WithPeer(Action<Func<ProtoBody>> body)
    {
        // Port 0 lets the system pick a free port, which is then read back from LocalEndpoint.
        TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
        listener.Start();
        ClientNet.ConnectServer("127.0.0.1", ((IPEndPoint)listener.LocalEndpoint).Port);
        using (TcpClient peer = listener.AcceptTcpClient())
        {
            // A read that waits longer than five seconds fails instead of hanging the test.
            peer.ReceiveTimeout = 5000;
            // Waits until the client has handled its connect notice before the body does anything.
            ScriptServer.DispatchUntil(ProtoIDReserve.CMD_SERVER_CONNECTED);
            // Each call blocks until the client sends its next frame and then returns that frame's
            // body.
            body(() => ProtoTable.ReadFrame(peer.GetStream()).GetBody());
        }
        ScriptServer.Disconnect();
        listener.Stop();
    }

    static void Phase(DanceGroupWarPhase phase, bool enrolled)
    {
        GameHarness.Dispatch(ProtoID.CMD_DANCEGROUP_WarPhaseNtf, new DanceGroupWarPhaseNtf { phase = phase, isEnroll = enrolled });
    }

    [Fact]
    public void Entry_FollowsThePhase_OnlyAskedViewsOpen()
    {
        GBBox box = new GameObject("GBBox").AddComponent<GBBox>();
        WithPeer(read =>
        {
            // During Prepare with enrollment, opening the box requests the prepare view with
            // opCode 1; the state notice then shows that view and ends the net wait.
            Phase(DanceGroupWarPhase.Prepare, true);
            box.ShowView();
            Assert.Equal(1, ((DanceGroupWarOpenPrepareUIReq)read()).opCode);
            GameHarness.Dispatch(ProtoID.CMD_DANCEGROUP_WarPrepareUIStateNtf, new DanceGroupWarPrepareUIStateNtf());
            Assert.True(box.GetComponentInChildren<GBPrepare>().gameObject.activeSelf);
            Assert.False(CommonUI.Instance.NetWaitControl.gameObject.activeSelf);

            // Pushes while the box is open open no view that was not asked for.
            Phase(DanceGroupWarPhase.Enroll, true);
            GameHarness.Dispatch(ProtoID.CMD_DANCEGROUP_WarSettingRsp, new DanceGroupWarSettingRsp());
            // includeInactive is true here, so neither view exists at all, not even hidden.
            Assert.Null(box.GetComponentInChildren<GBEnrollView>(true));
            Assert.Null(box.GetComponentInChildren<GBDispatchView>(true));

            // Without a guild the enroll view opens offline; nothing is sent.
            m_Player.PlayerAttr.AttrData.DanceGroupId = 0;
            box.ShowView();
            Assert.True(box.GetComponentInChildren<GBEnrollView>().gameObject.activeSelf);
            m_Player.PlayerAttr.AttrData.DanceGroupId = 7;

            // The frame read next is this enroll request, which also shows that opening without a
            // guild sent nothing.
            Phase(DanceGroupWarPhase.Prepare, false);
            box.ShowView();
            Assert.Equal(1, ((DanceGroupWarOpenEnrollUIReq)read()).opCode);
        });
        UnityEngine.Object.Destroy(box.gameObject);
    }

    [Fact]
    public void ChallengeInfo_ShowsTheGuild_NoGuildHidesItsParts()
    {
        GBChallengeInfo info = new GameObject("Info").AddComponent<GBChallengeInfo>();
        // curChallengeTimes 7 is more than the total of 5, and the remaining count stops at 0,
        // giving 0/5; in the next test, 6 minus 2 gives 4/6.
        info.ShowView(new WarMainUIDGBaseInfo { groupId = 7, groupName = "Red", badge = 2, resourceLevel = 3, score = 40, maxScore = 100,
            totalChallengeTimes = 5, curChallengeTimes = 7, occupiedStageCount = 3 });
        Assert.Equal(("Red", "0/5", "40"), (TextOf(info, "m_GuildName"), TextOf(info, "m_ChallengeTimes"), TextOf(info, "m_StarQuantity")));
        // Resource level 3 picks sprite index 2, and badge 2 picks guild badge 1.
        Assert.Same(Field<Sprite[]>(info, "m_ResourceLevelSprites")[2], Field<Image>(info, "m_ResourecePhase").sprite);
        Assert.Same(CommonUI.Instance.GetGuildBadge(1), Field<Image>(info, "m_GuildIcon").sprite);
        GameObject[] flags = Field<GameObject[]>(Field<GBOccupyFlagLayout>(info, "m_FlagLayout"), "m_Flags");
        // occupiedStageCount 3 turns on three flags, index 2 among them.
        Assert.Equal(3, flags.Count(f => f.activeSelf));
        Assert.True(flags[2].activeSelf);

        // With no guild, the name is emptied and the counts and flags are hidden, while the panel
        // itself stays visible.
        info.ShowView(null);
        Assert.Equal("", TextOf(info, "m_GuildName"));
        Assert.All(new[] { "m_ChallengeTimes", "m_StarQuantity" }, f => Assert.False(Field<Text>(info, f).gameObject.activeSelf));
        Assert.False(Field<GBOccupyFlagLayout>(info, "m_FlagLayout").gameObject.activeSelf);
        Assert.True(info.gameObject.activeSelf);
        UnityEngine.Object.Destroy(info.gameObject);
    }

    [Fact]
    public void BattlePhase_OpensTheBattleView_ItsStageConfirmShowsTheFightsLeftAndChallenges()
    {
        GBBox box = new GameObject("GBBox").AddComponent<GBBox>();
        WithPeer(read =>
        {
            // In the Start phase, opening the box from the world moves the player to the guild
            // battle scene, hides the box and asks for the main window.
            Phase(DanceGroupWarPhase.Start, true);
            GlobalDefine.s_CurPlayerLocation = EPlayerLocation.WORLD;
            box.ShowView();
            Assert.Equal(EPlayerLocation.GBSCENE, GlobalDefine.s_CurPlayerLocation);
            Assert.False(box.gameObject.activeSelf);
            Assert.IsType<DanceGroupWarOpenMainUIReq>(read());
            DanceGroupWarOpenMainUIRsp rsp = new DanceGroupWarOpenMainUIRsp { usedChallengeTimes = 1, totalChallengeTimes = 3,
                myGroup = new WarMainUIDGBaseInfo { groupId = 7, groupName = "Red", badge = 1, score = 40, totalChallengeTimes = 6, curChallengeTimes = 2 } };
            rsp.records.Add(new ChallengeRecord { attacker = new ChallengeAttacker { playerInfo = new WarPlayerInfo { name = "Bo" }, mark = 700 } });
            rsp.records.Add(new ChallengeRecord { attacker = new ChallengeAttacker { playerInfo = new WarPlayerInfo { name = "Cy" }, mark = 900 } });
            GameHarness.Dispatch(ProtoID.CMD_DANCEGROUP_WarOpenMainUIRsp, rsp);
            UI_GuildBattle wnd = (UI_GuildBattle)UIManager.uimanager.GetUIWnd(EWndID.UI_GuildBattle);
            GBChallengeInfo info = wnd.GetComponentInChildren<GBChallengeInfo>();
            Assert.Equal(("Red", "40", "4/6"), (TextOf(info, "m_GuildName"), TextOf(info, "m_StarQuantity"), TextOf(info, "m_ChallengeTimes")));
            // The records are Bo with 700 and Cy with 900; past the first item, only Cy's row
            // remains.
            Assert.Equal(new[] { "Cy", "900" }, wnd.GetComponentsInChildren<GBBattleRecordItem>().Skip(1).SelectMany(r => new[] { TextOf(r, "m_PlayerNameTxt"), TextOf(r, "m_ScoreTxt") }));

            LoginLogic.loginLogic.m_ErrorCodeDic["GuildBattle_ChallengeTimes"] = "{0}/{1}";
            // Challenges stage 4. Through the format text set just above, the confirm view shows
            // the player's name and the 3 allowed minus the 1 used, which is 2.
            wnd.OnClickChallengeBtn(4);
            GBChallengeConfirmView view = wnd.GetComponentInChildren<GBChallengeConfirmView>();
            Assert.Equal(("Ann", "2/3"), (TextOf(view, "m_PlayerNameTxt"), TextOf(view, "m_TimesTxt")));
            // Confirming sends the challenge with Ann's role id and the chosen stage.
            view.OnConfirmBtnClick();
            DanceGroupWarStartChallengeReq req = (DanceGroupWarStartChallengeReq)read();
            Assert.Equal((1001ul, 4), (req.roleId, req.StageId));
        });
        UIManager.HideUI(EWndID.UI_GuildBattle);
        UnityEngine.Object.Destroy(box.gameObject);
    }

    [Fact]
    public void BattleRecord_ShowsTheAttacker_DetailHandsTheRecordBack()
    {
        GBBattleRecordItem item = new GameObject("Record").AddComponent<GBBattleRecordItem>();
        ChallengeRecord record = new ChallengeRecord
        {
            challengeTime = new DateTime(2026, 12, 14, 20, 15, 7),
            attacker = new ChallengeAttacker { playerInfo = new WarPlayerInfo { id = 1001, name = "Ann" }, mark = 8800, stars = 2, groupId = 7 },
        };
        ChallengeRecord detail = null;
        item.InitItem(record, r => detail = r);
        // The time shows as hours, minutes and seconds, and the score is the attacker's mark.
        Assert.Equal(("20:15:07", "Ann", "8800"), (TextOf(item, "m_TimeTxt"), TextOf(item, "m_PlayerNameTxt"), TextOf(item, "m_ScoreTxt")));
        // Two stars light the first two of the ten note objects.
        Assert.Equal(Enumerable.Range(0, 10).Select(i => i < 2), Field<GameObject[]>(item, "m_NoteArr").Select(n => n.activeSelf));
        Sprite[] flags = Field<Sprite[]>(item, "m_FlagSpriteArr");
        // The attacker's group 7 matches the player's group and gets flag sprite 1, while group 8
        // below gets sprite 0.
        Assert.Same(flags[1], Field<Image>(item, "m_Flag").sprite);
        // The detail button hands the same record back to the callback given to InitItem.
        item.OnDetailBtnClick();
        Assert.Same(record, detail);

        record.attacker.groupId = 8;
        item.InitItem(record, null);
        Assert.Same(flags[0], Field<Image>(item, "m_Flag").sprite);
        UnityEngine.Object.Destroy(item.gameObject);
    }
}

/*
 * Tests the wait-room team flow in three ways. A scripted server session drives the UI_WaitRoom
 * window, a loopback TCP listener captures the TeamOperationReq the panel sends, and a standalone
 * TeamTypeGroup checks its toggle state. Each test gets a main player with RoleId 1001, and
 * Dispose tears down the window, the logic data and that player. The xUnit collection keeps these
 * tests from running in parallel with others in it.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using Protocols;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[Collection("ClientNet")]
public class WaitRoomTests : IDisposable
{
    readonly GamePlayer m_Player;

    public WaitRoomTests()
    {
        m_Player = new GameObject("MainPlayer").AddComponent<GamePlayer>();
        // 1001 is the role the notification's player entry and the expected request's roleId must
        // match.
        m_Player.PlayerAttr.AttrData = new PlayerAttrData { RoleId = 1001 };
        SetMain("s_MainPlayer", m_Player);
        LogicManager.logicmanager.ReAwake();
    }

    public void Dispose()
    {
        UIManager.HideUI(EWndID.UI_WaitRoom);
        WaitRoomLogic.waitRoomlogic.ClearLogicData();
        SetMain<GamePlayer>("s_MainPlayer", null);
        UnityEngine.Object.Destroy(m_Player.gameObject);
        // Unity defers Destroy to the end of a frame, so one frame runs before the next test
        // starts.
        EngineLoop.RunFrame();
    }

    /// <summary>
    /// Only the newest bubble is compared, and the list is cleared so a later check cannot match a
    /// stale tip; with no tip at all, the indexing throws and fails the test.
    /// </summary>
    static void AssertLastTip(string key)
    {
        List<string> tips = Bubbles();
        Assert.Equal(SystemTips.GetTipsContent(key), tips[tips.Count - 1]);
        tips.Clear();
    }

    [Fact]
    public void ScriptRoom_PanelChecksTheMove_JoinIsSentAndItsReplyEndsTheWait()
    {
        List<string> log = ScriptServer.Connect("waitroom.json");
        // The window opens only after the first state notification, so it starts from the scripted
        // room state.
        ScriptServer.DispatchUntil((ushort)ProtoID.CMD_DANCESCENE_WaitRoomStateNtf);
        UIManager.ShowUISync(EWndID.UI_WaitRoom);
        UI_WaitRoom room = (UI_WaitRoom)UIManager.uimanager.GetUIWnd(EWndID.UI_WaitRoom);
        TeamBtnsView panel = room.GetComponentInChildren<TeamBtnsView>(true);
        Assert.False(panel.gameObject.activeSelf);
        TeamTypeGroup types = room.GetComponentInChildren<TeamTypeGroup>();
        Toggle[] toggles = types.GetComponentsInChildren<Toggle>();
        Assert.Equal(new[] { false, true, false }, Array.ConvertAll(toggles, t => t.isOn));
        ExampleHost.Click(toggles[2].gameObject);
        Assert.Equal(new[] { false, false, true }, Array.ConvertAll(toggles, t => t.isOn));
        Assert.Equal(2, types.CurType);
        room.OnClickTeamBtn();

        // Rejected choices show a tip and leave the panel open; only the accepted choice at 62
        // closes it and starts the net wait.
        panel.OnTeamBtnClick(1);
        AssertLastTip("WaitRoom_TeamIsFull");
        panel.OnTeamBtnClick(0);
        AssertLastTip("WaitRoom_NotInTeam");
        Assert.True(panel.gameObject.activeSelf);
        panel.OnTeamBtnClick(2);
        Assert.False(panel.gameObject.activeSelf);
        Assert.True(CommonUI.Instance.NetWaitControl.gameObject.activeSelf);
        // The next state notification ends the wait and resets the selected type from 2 back to 1.
        ScriptServer.DispatchUntil((ushort)ProtoID.CMD_DANCESCENE_WaitRoomStateNtf);
        Assert.False(CommonUI.Instance.NetWaitControl.gameObject.activeSelf);
        Assert.Equal(1, types.CurType);
        Assert.Equal(new[] { false, true, false }, Array.ConvertAll(toggles, t => t.isOn));
        TeamParticle[] particles = room.GetComponentsInChildren<TeamParticle>();
        Assert.All(particles[0].GetComponentsInChildren<ParticleSystem>(), s => Assert.Equal(new Color32(0xE0, 0x40, 0x6A, 0xFF), (Color32)s.startColor));
        Assert.All(particles[1].GetComponentsInChildren<ParticleSystem>(), s => Assert.Equal(new Color32(0x40, 0xA0, 0xE0, 0xFF), (Color32)s.startColor));
        room.OnClickTeamBtn();
        panel.OnTeamBtnClick(2);
        // The second attempt is refused locally, so the log at the end holds exactly one request.
        AssertLastTip("WaitRoom_HasBeenInTeam");
        ScriptServer.Disconnect();

        Assert.Equal(new[] { "GameServer received TeamOperationReq" }, log);
    }

    [Fact]
    public void OnlyADancerJoins_TheRequestNamesRoleOpAndTeam()
    {
        // Port 0 lets the OS pick a free port, which is then read back for the client.
        TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
        listener.Start();
        ClientNet.ConnectServer("127.0.0.1", ((IPEndPoint)listener.LocalEndpoint).Port);
        TeamBtnsView panel = new GameObject("Teams").AddComponent<TeamBtnsView>();
        using (TcpClient peer = listener.AcceptTcpClient())
        {
            ScriptServer.DispatchUntil(ProtoIDReserve.CMD_SERVER_CONNECTED);
            WaitRoomStateNtf ntf = new WaitRoomStateNtf { dancerMaxCount = 6, players = { new WaitRoomPlayer { roleId = 1001 } } };
            NetMsgDispatcher.DispatchNetMsg(new Protocol((ushort)ProtoID.CMD_DANCESCENE_WaitRoomStateNtf, ntf));
            panel.OnTeamBtnClick(1);
            AssertLastTip("WaitRoom_YouAreNotDancer");
            Assert.True(panel.gameObject.activeSelf);

            // The notification is not dispatched again, so this click sees the new status only
            // through the object already dispatched.
            ntf.players[0].status = EDanceScenePlayerStatus.Dancer;
            panel.OnTeamBtnClick(1);
            // One frame is read from the raw socket and decoded as the request the panel sent.
            TeamOperationReq req = (TeamOperationReq)ProtoTable.ReadFrame(peer.GetStream()).GetBody();
            Assert.Equal((1001ul, TeamOpCode.JoinTeam1, TeamId.Team1), (req.roleId, req.opCode, req.teamId));
        }
        ScriptServer.Disconnect();
        listener.Stop();
        // No reply ever arrives here, so the wait indicator is stopped by hand.
        CommonUI.Instance.NetWaitControl.StopWaiting();
        UnityEngine.Object.Destroy(panel.gameObject);
    }

    [Fact]
    public void TeamTypeOutsideTheTogglesLeavesThemOff()
    {
        TeamTypeGroup group = new GameObject("TeamType").AddComponent<TeamTypeGroup>();
        Toggle[] toggles = group.GetComponentsInChildren<Toggle>(true);
        group.InitToggles(1);
        // 5 is outside the three toggles, so none stays on, yet CurType still records 5.
        group.InitToggles(5);
        Assert.DoesNotContain(toggles, t => t.isOn);
        Assert.Equal(5, group.CurType);
        UnityEngine.Object.Destroy(group.gameObject);
    }
}

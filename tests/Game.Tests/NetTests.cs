/*
 * Tests the client network path against ScriptServer. Connect starts a server whose script answers
 * UserLoginReq with one fixed UserLoginRsp, then checks that the first queued protocol is a
 * successful connect. Tests send with ClientNet, take queued protocols with ScriptServer.Next and
 * pass them to NetMsgDispatcher. m_ServerLog records each message the server received.
 */
using System;
using System.Collections.Generic;
using Protocols;
using Protocols.Error;
using UnityEngine;
using Xunit;

[Collection("ClientNet")]
public class NetTests
{
    List<string> m_ServerLog;

    void Connect()
    {
        // The script gives errorCode by its enum name and roleID as 7. The first test checks both.
        m_ServerLog = ScriptServer.Start(ScriptServer.Script("{ \"answers\": { \"UserLoginReq\": [ { \"message\": \"UserLoginRsp\", \"fields\": { \"errorCode\": \"CoupleDateLevelNotEnough\", \"roleID\": 7 } } ] } }"));
        Protocol connected = ScriptServer.Next();
        Assert.True(connected.GetID() == ProtoIDReserve.CMD_SERVER_CONNECTED && ((ServerConnected)connected.GetBody()).success);
    }

    [Fact]
    public void RequestIsAnsweredFromScriptAndDispatched_DisconnectIsQueued()
    {
        Connect();
        UserLoginRsp rsp = null;
        ushort waited = 0;
        // The handler and the OnDispatched hook are attached just for this one dispatch and
        // removed right after, so they cannot fire in other tests.
        Action<Protocol> handler = protocol => rsp = (UserLoginRsp)protocol.GetBody();
        Action<ushort> dispatched = id => waited = id;
        NetMsgDispatcher.AttachUIMsgProcessor((ushort)ProtoID.CMD_LOGIN_USERLOGIN_RSP, handler);
        NetMsgDispatcher.OnDispatched += dispatched;
        ClientNet.SendMessage(new UserLoginReq { account = "a" });
        NetMsgDispatcher.DispatchNetMsg(ScriptServer.Next());
        NetMsgDispatcher.OnDispatched -= dispatched;
        NetMsgDispatcher.DetachUIMsgProcessor((ushort)ProtoID.CMD_LOGIN_USERLOGIN_RSP, handler);

        Assert.Equal(ErrorID.CoupleDateLevelNotEnough, rsp.errorCode);
        Assert.Equal(7ul, rsp.roleID);
        Assert.Equal((ushort)ProtoID.CMD_LOGIN_USERLOGIN_RSP, waited);
        Assert.Equal(new[] { "GameServer received UserLoginReq" }, m_ServerLog);

        ClientNet.DisconnectServer();
        // A disconnect is queued as a protocol, like any server message.
        Assert.True(ScriptServer.Next().GetID() == ProtoIDReserve.CMD_SERVER_DISCONNECTED);
    }

    [Fact]
    public void HeartBeatsOncePerIntervalDroppingLeftoverTime_UntilStopped()
    {
        Connect();
        // With a one-second interval and leftover time dropped: 0.75, then 1.5 beats and resets,
        // 0.75, then 1.5 beats again. The 2 s frame comes after StopHeart, so it does not beat,
        // which gives 2. If leftover time were kept, the count would be 3.
        ClientHeartManager.Instance.Init(true, 1);
        for (int i = 0; i < 5; i++)
        {
            EngineLoop.RunFrame(i < 4 ? 0.75f : 2f);
            if (i == 4)
                ClientHeartManager.Instance.StopHeart();
            ClientHeartManager.Instance.UpdateHeart();
        }
        // The answered request marks the end of what the heart sent.
        ClientNet.SendMessage(new UserLoginReq());
        // Waiting for the answer makes sure every heartbeat sent before it is in the server log.
        Assert.NotNull(ScriptServer.Next());
        ClientNet.DisconnectServer();
        // This consumes the queued disconnect protocol.
        ScriptServer.Next();

        Assert.Equal(2, m_ServerLog.FindAll(line => line.EndsWith("GateClientHeartNtf")).Count);
    }
}

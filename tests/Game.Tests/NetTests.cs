using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using Protocols;
using Protocols.Error;
using UnityEngine;
using Xunit;

[Collection("ClientNet")]
public class NetTests
{
    readonly List<string> m_ServerLog = new List<string>();

    void Connect()
    {
        string script = Path.GetTempFileName();
        File.WriteAllText(script, "{ \"answers\": { \"UserLoginReq\": [ { \"message\": \"UserLoginRsp\", \"fields\": { \"errorCode\": \"CoupleDateLevelNotEnough\", \"roleID\": 7 } } ] } }");
        GameServer server = new GameServer(line => { lock (m_ServerLog) m_ServerLog.Add(line); });
        server.Start(0, script);
        ClientNet.ConnectServer("127.0.0.1", server.Port);
        Protocol connected = Next();
        Assert.True(connected.GetID() == ProtoIDReserve.CMD_SERVER_CONNECTED && ((ServerConnected)connected.GetBody()).success);
    }

    static Protocol Next()
    {
        Protocol protocol = null;
        for (int i = 0; i < 500 && protocol == null; i++, Thread.Sleep(10))
            protocol = ClientNet.GetMessage();
        return protocol;
    }

    [Fact]
    public void RequestIsAnsweredFromScriptAndDispatched_DisconnectIsQueued()
    {
        Connect();
        UserLoginRsp rsp = null;
        ushort waited = 0;
        Action<Protocol> handler = protocol => rsp = (UserLoginRsp)protocol.GetBody();
        Action<ushort> dispatched = id => waited = id;
        NetMsgDispatcher.AttachUIMsgProcessor((ushort)ProtoID.CMD_LOGIN_USERLOGIN_RSP, handler);
        NetMsgDispatcher.OnDispatched += dispatched;
        ClientNet.SendMessage(new UserLoginReq { account = "a" });
        NetMsgDispatcher.DispatchNetMsg(Next());
        NetMsgDispatcher.OnDispatched -= dispatched;
        NetMsgDispatcher.DetachUIMsgProcessor((ushort)ProtoID.CMD_LOGIN_USERLOGIN_RSP, handler);

        Assert.Equal(ErrorID.CoupleDateLevelNotEnough, rsp.errorCode);
        Assert.Equal(7ul, rsp.roleID);
        Assert.Equal((ushort)ProtoID.CMD_LOGIN_USERLOGIN_RSP, waited);
        Assert.Equal(new[] { "GameServer received UserLoginReq" }, m_ServerLog);

        ClientNet.DisconnectServer();
        Assert.True(Next().GetID() == ProtoIDReserve.CMD_SERVER_DISCONNECTED);
    }

    [Fact]
    public void HeartBeatsOncePerIntervalDroppingLeftoverTime_UntilStopped()
    {
        Connect();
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
        Assert.NotNull(Next());
        ClientNet.DisconnectServer();
        Next();

        Assert.Equal(2, m_ServerLog.FindAll(line => line.EndsWith("GateClientHeartNtf")).Count);
    }
}

using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using Protocols;
using UnityEngine;
using Xunit;

/// <summary>
/// Base of tests on the program connected to a listener that reads what it sends; replies are
/// dispatched. Tables a test sets are emptied after it.
/// </summary>
public abstract class ListenedGame : IDisposable
{
    readonly TcpListener m_Listener = new TcpListener(IPAddress.Loopback, 0);
    readonly GameHarness m_Game;
    readonly Stream m_Server;

    protected ListenedGame()
    {
        m_Listener.Start();
        m_Game = new GameHarness(((IPEndPoint)m_Listener.LocalEndpoint).Port);
        GameHarness.WaitFor(() => UIManager.uimanager.IsUIShowing(EWndID.UI_SelectServer));
        ExampleHost.Click(GameObject.Find("UIManager/UI_SelectServer/ServerList/Local"));
        m_Server = m_Listener.AcceptTcpClient().GetStream();
        m_Server.ReadTimeout = 5000;
        Assert.True(GameHarness.WaitFor(() => UIManager.uimanager.IsUIShowing(EWndID.UI_Login)));
    }

    public virtual void Dispose()
    {
        ClientNet.DisconnectServer();
        GameHarness.WaitFor(() => GameObject.Find("CommonUI/GameExit") != null);
        m_Game.Dispose();
        m_Listener.Stop();
        LoginLogic.loginLogic.IsLoginSuccess = false;
        ClearTables();
    }

    /// <summary>The next request of type T that the client sent.</summary>
    protected T Sent<T>() where T : ProtoBody
    {
        while (true)
            if (ProtoTable.ReadFrame(m_Server).GetBody() is T body)
                return body;
    }

    /// <summary>Role 1 logs in with these attributes (name, value, ...) and the world shows.</summary>
    protected static void EnterWorld(PlayerBuffNtf buff, params string[] attrs)
    {
        RoleLoginNtf ntf = new RoleLoginNtf { roleId = 1, buff = buff, attr = new PlayerAttrClientNtf() };
        for (int i = 0; i < attrs.Length; i += 2)
            ntf.attr.attrs[attrs[i]] = attrs[i + 1];
        GameHarness.Dispatch(ProtoID.CMD_LOGIN_ROLE_LOGIN_NTF, ntf);
        Assert.True(EngineLoop.RunUntil(() => UIManager.uimanager.IsUIShowing(EWndID.UI_World)));
    }
}

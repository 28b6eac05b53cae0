using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using Protocols;
using StaticData;
using UnityEngine;
using UnityEngine.UI;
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
    readonly List<Type> m_Tables = new List<Type>();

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
        foreach (Type type in m_Tables)
            StaticDataVisitor.Instance.SetTable(type, (IList)Activator.CreateInstance(typeof(List<>).MakeGenericType(type)));
    }

    /// <summary>The next request of type T that the client sent.</summary>
    protected T Sent<T>() where T : ProtoBody
    {
        while (true)
            if (ProtoTable.ReadFrame(m_Server).GetBody() is T body)
                return body;
    }

    protected void Table<T>(params T[] rows)
    {
        m_Tables.Add(typeof(T));
        StaticDataVisitor.Instance.SetTable(typeof(T), rows);
    }

    protected static T Row<T>(params object[] fields)
    {
        T row = Activator.CreateInstance<T>();
        for (int i = 0; i < fields.Length; i += 2)
            typeof(T).GetField((string)fields[i]).SetValue(row, fields[i + 1]);
        return row;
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

    protected static string TextOf(Transform t, string path)
    {
        return t.Find(path).GetComponent<Text>().text;
    }
}

using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using Protocols;

/// <summary>
/// The stand-in server on scripts of stubs/GameServer, with ClientNet connected to it.
/// </summary>
public static class ScriptServer
{
    private static GameServer s_Server;

    public static List<string> Connect(params string[] scripts)
    {
        List<string> log = Start(scripts);
        DispatchUntil(ProtoIDReserve.CMD_SERVER_CONNECTED);
        return log;
    }

    /// <summary>
    /// Starts the server on these scripts (names in stubs/GameServer, or paths) and connects, dispatching nothing.
    /// </summary>
    public static List<string> Start(params string[] scripts)
    {
        List<string> log = new List<string>();
        GameServer server = s_Server = new GameServer(line => { lock (log) log.Add(line); });
        server.Start(0, Array.ConvertAll(scripts, s => Path.Combine(AppContext.BaseDirectory, "../../../../../stubs/GameServer", s)));
        ClientNet.ConnectServer("127.0.0.1", server.Port);
        return log;
    }

    /// <summary>A script file holding this text.</summary>
    public static string Script(string json)
    {
        string script = Path.GetTempFileName();
        File.WriteAllText(script, json);
        return script;
    }

    /// <summary>The next message that arrives, or null after 5 s.</summary>
    public static Protocol Next()
    {
        Protocol protocol = null;
        for (int i = 0; i < 500 && protocol == null; i++, Thread.Sleep(10))
            protocol = ClientNet.GetMessage();
        return protocol;
    }

    /// <summary>
    /// Dispatches what arrives, up to and including a message with this id.
    /// </summary>
    public static void DispatchUntil(ushort id)
    {
        for (int i = 0; i < 500; i++, Thread.Sleep(10))
        {
            Protocol protocol = ClientNet.GetMessage();
            if (protocol == null)
                continue;
            NetMsgDispatcher.DispatchNetMsg(protocol);
            if (protocol.GetID() == id)
                return;
        }
        throw new TimeoutException("no message " + id);
    }

    /// <summary>
    /// Disconnects and waits until the server has ended the connection, so its log is complete.
    /// </summary>
    public static void Disconnect()
    {
        ClientNet.DisconnectServer();
        DispatchUntil(ProtoIDReserve.CMD_SERVER_DISCONNECTED);
        for (int i = 0; i < 500 && s_Server != null && s_Server.Connections > 0; i++)
            Thread.Sleep(10);
    }
}

using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Sockets;
using System.Threading;
using Protocols;

/// <summary>
/// TCP client. A background thread connects and then reads frames (ProtoTable) into a queue that
/// the main thread takes from, one message at a time. The connect result and the end of the
/// connection, whether lost or closed by DisconnectServer, are queued as ProtoIDReserve messages.
/// </summary>
public static class ClientNet
{
    static readonly Queue<Protocol> s_Messages = new Queue<Protocol>();
    static TcpClient s_Client = null;
    static NetworkStream s_Stream = null;

    public static void ConnectServer(string host, int port)
    {
        TcpClient client = new TcpClient();
        s_Client = client;
        s_Stream = null;
        Thread thread = new Thread(() => Receive(client, host, port));
        thread.IsBackground = true;
        thread.Start();
    }

    static void Receive(TcpClient client, string host, int port)
    {
        try
        {
            client.Connect(host, port);
        }
        catch (Exception)
        {
            Enqueue(new Protocol(ProtoIDReserve.CMD_SERVER_CONNECTED, new ServerConnected { success = false }));
            return;
        }

        NetworkStream stream = client.GetStream();
        s_Stream = stream;
        Enqueue(new Protocol(ProtoIDReserve.CMD_SERVER_CONNECTED, new ServerConnected { success = true }));
        try
        {
            while (true)
                Enqueue(ProtoTable.ReadFrame(stream));
        }
        catch (Exception)
        {
            client.Close();
            Enqueue(new Protocol(ProtoIDReserve.CMD_SERVER_DISCONNECTED, new ServerConnected { success = false }));
        }
    }

    static void Enqueue(Protocol protocol)
    {
        lock (s_Messages)
        {
            s_Messages.Enqueue(protocol);
        }
    }

    public static Protocol GetMessage()
    {
        lock (s_Messages)
        {
            return s_Messages.Count > 0 ? s_Messages.Dequeue() : null;
        }
    }

    /// <summary>
    /// Sends nothing while no connection is up; a write that fails is left to the receiving
    /// thread, which queues CMD_SERVER_DISCONNECTED.
    /// </summary>
    public static void SendMessage(ProtoBody body)
    {
        NetworkStream stream = s_Stream;
        if (stream == null)
            return;
        try
        {
            ProtoTable.WriteFrame(stream, body);
        }
        catch (IOException)
        {
        }
        catch (ObjectDisposedException)
        {
        }
    }

    public static void DisconnectServer()
    {
        TcpClient client = s_Client;
        s_Client = null;
        s_Stream = null;
        if (client != null)
            client.Close();
    }
}

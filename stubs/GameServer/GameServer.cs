// Stands in for the game server: listens on 127.0.0.1, logs each request by class name and
// answers from a JSON script; it computes nothing.
// Script: { "push": [replies sent on connect], "answers": { "RequestClass": [replies] } },
// a reply being { "message": "BodyClass", "fields": { field: value, ... } } (enums by name).
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text.Json;
using System.Text.Json.Serialization;
using System.Threading;
using Protocols;

public class GameServer
{
    static readonly JsonSerializerOptions s_Options = new JsonSerializerOptions
    {
        IncludeFields = true,
        Converters = { new JsonStringEnumConverter() },
    };

    readonly Action<string> m_Log;
    TcpListener m_Listener;
    JsonElement m_Script;

    public int Port { get; private set; }

    public GameServer(Action<string> log)
    {
        m_Log = log;
    }

    public static void Main(string[] args)
    {
        GameServer server = new GameServer(Console.WriteLine);
        server.Start(int.Parse(args[0]), args[1]);
        Console.WriteLine("GameServer listening on 127.0.0.1:" + server.Port);
        Thread.Sleep(Timeout.Infinite);
    }

    /// <summary>
    /// Port 0 takes a free port, given then by Port.
    /// </summary>
    public void Start(int port, string scriptPath)
    {
        m_Script = JsonDocument.Parse(File.ReadAllText(scriptPath), new JsonDocumentOptions { CommentHandling = JsonCommentHandling.Skip }).RootElement;
        m_Listener = new TcpListener(IPAddress.Loopback, port);
        m_Listener.Start();
        Port = ((IPEndPoint)m_Listener.LocalEndpoint).Port;
        new Thread(Accept) { IsBackground = true }.Start();
    }

    void Accept()
    {
        while (true)
        {
            TcpClient client = m_Listener.AcceptTcpClient();
            new Thread(() => Serve(client)) { IsBackground = true }.Start();
        }
    }

    void Serve(TcpClient client)
    {
        NetworkStream stream = client.GetStream();
        try
        {
            JsonElement replies;
            if (m_Script.TryGetProperty("push", out replies))
                Send(stream, replies);
            while (true)
            {
                Protocol protocol = ProtoTable.ReadFrame(stream);
                string name = protocol.GetBody() == null ? "unknown ID " + protocol.GetID() : protocol.GetBody().GetType().Name;
                m_Log("GameServer received " + name);
                JsonElement answers;
                if (m_Script.TryGetProperty("answers", out answers) && answers.TryGetProperty(name, out replies))
                    Send(stream, replies);
            }
        }
        catch (IOException)
        {
        }
        client.Close();
    }

    void Send(Stream stream, JsonElement replies)
    {
        foreach (JsonElement reply in replies.EnumerateArray())
        {
            Type type = typeof(ProtoBody).Assembly.GetType("Protocols." + reply.GetProperty("message").GetString());
            JsonElement fields;
            ProtoBody body = reply.TryGetProperty("fields", out fields)
                ? (ProtoBody)fields.Deserialize(type, s_Options)
                : (ProtoBody)Activator.CreateInstance(type);
            ProtoTable.WriteFrame(stream, body);
        }
    }
}

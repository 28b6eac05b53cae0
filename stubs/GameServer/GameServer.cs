// Stands in for the game server: listens on 127.0.0.1, logs each request by class name and
// answers from a JSON script; it computes nothing.
// Script: { "push": [replies sent on connect], "answers": { "RequestClass": [replies] } },
// a reply being { "message": "BodyClass", "fields": { field: value, ... } } (enums by name). An element of a
// list of a protobuf-net base type names its subtype first: { "$type": "GameNormalItem", ... }. A string
// "$req.field" in an answer stands for that field of the request answered, as text (an enum by its number).
// A reply whose class is unknown or whose fields cannot be read is logged and skipped.
// Several scripts may be given: their pushes add up, and a later script's answers to a request replace
// an earlier one's. A reply typed on the server's standard input is pushed to every client.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Text.Json;
using System.Text.Json.Serialization;
using System.Text.Json.Serialization.Metadata;
using System.Text.RegularExpressions;
using System.Threading;
using ProtoBuf;
using Protocols;

public class GameServer
{
    static readonly JsonSerializerOptions s_Options = new JsonSerializerOptions
    {
        IncludeFields = true,
        NumberHandling = JsonNumberHandling.AllowReadingFromString,
        Converters = { new JsonStringEnumConverter() },
        TypeInfoResolver = new DefaultJsonTypeInfoResolver { Modifiers = { NameSubtypes } },
    };

    static void NameSubtypes(JsonTypeInfo info)
    {
        foreach (ProtoIncludeAttribute include in info.Type.GetCustomAttributes<ProtoIncludeAttribute>(false))
        {
            info.PolymorphismOptions = info.PolymorphismOptions ?? new JsonPolymorphismOptions();
            info.PolymorphismOptions.DerivedTypes.Add(new JsonDerivedType(include.KnownType, include.KnownType.Name));
        }
    }

    readonly Action<string> m_Log;
    TcpListener m_Listener;
    readonly List<JsonElement> m_Push = new List<JsonElement>();
    readonly Dictionary<string, JsonElement> m_Answers = new Dictionary<string, JsonElement>();
    readonly List<Stream> m_Clients = new List<Stream>();

    public int Port { get; private set; }

    /// <summary>
    /// Open connections; a client's requests are all logged once its connection has ended.
    /// </summary>
    public int Connections
    {
        get { lock (m_Clients) return m_Clients.Count; }
    }

    /// <summary>
    /// Whether each request's log line also gives its fields (as JSON).
    /// </summary>
    public bool LogFields { get; set; }

    public GameServer(Action<string> log)
    {
        m_Log = log;
    }

    public static void Main(string[] args)
    {
        GameServer server = new GameServer(Console.WriteLine) { LogFields = true };
        server.Start(int.Parse(args[0]), args[1..]);
        Console.WriteLine("GameServer listening on 127.0.0.1:" + server.Port);
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            if (line.Trim().Length > 0)
                server.Push(line);
        }
        Thread.Sleep(Timeout.Infinite);
    }

    /// <summary>
    /// Port 0 takes a free port, given then by Port.
    /// </summary>
    public void Start(int port, params string[] scriptPaths)
    {
        foreach (string path in scriptPaths)
        {
            JsonElement script = JsonDocument.Parse(File.ReadAllText(path), new JsonDocumentOptions { CommentHandling = JsonCommentHandling.Skip }).RootElement;
            JsonElement part;
            if (script.TryGetProperty("push", out part))
                m_Push.AddRange(part.EnumerateArray());
            if (script.TryGetProperty("answers", out part))
                foreach (JsonProperty answer in part.EnumerateObject())
                    m_Answers[answer.Name] = answer.Value;
        }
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
            lock (m_Clients)
            {
                m_Clients.Add(stream);
                foreach (JsonElement reply in m_Push)
                    Send(stream, reply);
            }
            while (true)
            {
                Protocol protocol = ProtoTable.ReadFrame(stream);
                string name = protocol.GetBody() == null ? "unknown ID " + protocol.GetID() : protocol.GetBody().GetType().Name;
                string fields = LogFields && protocol.GetBody() != null ? " " + JsonSerializer.Serialize(protocol.GetBody(), protocol.GetBody().GetType(), s_Options) : "";
                m_Log("GameServer received " + name + fields);
                JsonElement replies;
                if (m_Answers.TryGetValue(name, out replies))
                    lock (m_Clients)
                        foreach (JsonElement reply in replies.EnumerateArray())
                            Send(stream, reply, protocol.GetBody());
            }
        }
        catch (IOException)
        {
        }
        lock (m_Clients)
            m_Clients.Remove(stream);
        client.Close();
    }

    /// <summary>
    /// Sends one reply, given as its JSON text, to every connected client.
    /// </summary>
    public void Push(string replyJson)
    {
        JsonElement reply = JsonDocument.Parse(replyJson).RootElement;
        lock (m_Clients)
            foreach (Stream stream in m_Clients)
                Send(stream, reply);
    }

    void Send(Stream stream, JsonElement reply, ProtoBody request = null)
    {
        string name = reply.GetProperty("message").GetString();
        Type type = typeof(ProtoBody).Assembly.GetType("Protocols." + name);
        JsonElement fields;
        try
        {
            ProtoBody body = reply.TryGetProperty("fields", out fields)
                ? (ProtoBody)JsonSerializer.Deserialize(Regex.Replace(fields.GetRawText(), "\"\\$req\\.(\\w+)\"", m => JsonSerializer.Serialize(Field(request, m.Groups[1].Value))), type, s_Options)
                : (ProtoBody)Activator.CreateInstance(type);
            ProtoTable.WriteFrame(stream, body);
        }
        catch (Exception e) when (!(e is IOException))
        {
            m_Log("GameServer skipped reply " + name + ": " + (type == null ? "no such message" : e.Message));
        }
    }

    static string Field(ProtoBody request, string name)
    {
        object value = request.GetType().GetField(name).GetValue(request);
        return Convert.ToString(value is Enum ? Convert.ToInt32(value) : value, CultureInfo.InvariantCulture);
    }
}

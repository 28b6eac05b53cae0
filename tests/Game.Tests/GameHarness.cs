using System;
using System.IO;
using System.Threading;
using Protocols;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The program started as example/ joins it, in a new temporary app folder holding the shipped data
/// and a server list that points at the given loopback port; the engine is reset on dispose.
/// </summary>
public sealed class GameHarness : IDisposable
{
    private readonly TempAppDir m_Dir;

    public GameHarness(int serverPort = 9100, string platform = "Internal")
    {
        EngineLoop.Reset();
        m_Dir = new TempAppDir();
        string repo = AppContext.BaseDirectory;
        while (!File.Exists(repo + "/Game.sln"))
            repo = Path.GetDirectoryName(repo);
        string shipped = repo + "/data/StreamingAssets";
        foreach (string file in Directory.GetFiles(shipped, "*", SearchOption.AllDirectories))
        {
            string to = GlobalDefine.BakDir + file.Substring(shipped.Length);
            Directory.CreateDirectory(Path.GetDirectoryName(to));
            File.Copy(file, to);
        }
        File.WriteAllText(GlobalDefine.BakDir + "/serverlist.txt", "1 Local 127.0.0.1 " + serverPort);
        ExampleHost.Start(platform);
        EngineLoop.RunFrame();
    }

    /// <summary>Runs frames in real time (the network works on its own thread) until the condition holds.</summary>
    public static bool WaitFor(Func<bool> condition, int milliseconds = 5000)
    {
        for (DateTime end = DateTime.Now.AddMilliseconds(milliseconds); DateTime.Now < end; Thread.Sleep(5))
        {
            if (condition()) return true;
            EngineLoop.RunFrame();
        }
        return condition();
    }

    public static void Dispatch(ProtoID id, ProtoBody body)
    {
        NetMsgDispatcher.DispatchNetMsg(new Protocol((ushort)id, body));
    }

    public static string TextOf(string path)
    {
        return GameObject.Find(path).GetComponent<Text>().text;
    }

    public void Dispose()
    {
        ClientNet.DisconnectServer();
        EngineLoop.Reset();
        m_Dir.Dispose();
    }
}

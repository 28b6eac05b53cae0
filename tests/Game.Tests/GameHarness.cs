global using static GameHarness;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using Protocols;
using StaticData;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// The program started as example/ joins it, in a new temporary app folder holding the shipped data
/// and a server list that points at the given loopback port; the engine is reset on dispose.
/// Its static helpers serve every test.
/// </summary>
public sealed class GameHarness : IDisposable
{
    private readonly TempAppDir m_Dir;
    private static readonly List<Type> s_Tables = new List<Type>();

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

    public static string TextOf(Component root, string path)
    {
        return root.transform.Find(path).GetComponent<Text>().text;
    }

    public static T Part<T>(Component view, string name)
    {
        return view.transform.Find(name).GetComponent<T>();
    }

    public static bool Active(string path)
    {
        return GameObject.Find(path) != null;
    }

    /// <summary>A static-data row with these fields (name, value, ...).</summary>
    public static T Row<T>(params object[] fields)
    {
        T row = Activator.CreateInstance<T>();
        for (int i = 0; i < fields.Length; i += 2)
            typeof(T).GetField((string)fields[i]).SetValue(row, fields[i + 1]);
        return row;
    }

    public static T Row<T>(int id, params object[] fields)
    {
        return Row<T>(new object[] { "Id", id }.Concat(fields).ToArray());
    }

    /// <summary>Sets a static-data table; ClearTables empties the tables set so.</summary>
    public static void Table<T>(params T[] rows)
    {
        s_Tables.Add(typeof(T));
        StaticDataVisitor.Instance.SetTable(typeof(T), rows);
    }

    public static void ClearTables()
    {
        foreach (Type type in s_Tables)
            StaticDataVisitor.Instance.SetTable(type, new object[0]);
        s_Tables.Clear();
    }

    /// <summary>The main player or game object (by field), as login and start would set them.</summary>
    public static void SetMain<T>(string field, T value)
    {
        typeof(T).GetField(field, BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, value);
    }

    /// <summary>The bubble tips shown so far.</summary>
    public static List<string> Bubbles()
    {
        return (List<string>)typeof(BubbleTipsControl).GetField("m_TipsStrList", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(CommonUI.Instance.BubbleTips);
    }

    public static string LastBubble()
    {
        return Bubbles().Last();
    }

    /// <summary>Role 1 logs in with these attributes (name, value, ...) and a 5 s heartbeat.</summary>
    public static void LogIn(ActivitySetting activity, params string[] attrs)
    {
        LoginLogic.loginLogic.IsLoginSuccess = false;
        RoleLoginNtf ntf = new RoleLoginNtf { roleId = 1, attr = new PlayerAttrClientNtf() };
        ntf.systemSetting = new SystemSettingNtf { miscSetting = new MiscSetting { HeartbeatTimeout = 5000 }, activitySetting = activity };
        for (int i = 0; i < attrs.Length; i += 2)
            ntf.attr.attrs[attrs[i]] = attrs[i + 1];
        Dispatch(ProtoID.CMD_LOGIN_ROLE_LOGIN_NTF, ntf);
        Assert.True(EngineLoop.RunUntil(() => LoginLogic.loginLogic.IsLoginSuccess));
    }

    public void Dispose()
    {
        ClientNet.DisconnectServer();
        EngineLoop.Reset();
        m_Dir.Dispose();
    }
}

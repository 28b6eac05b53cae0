/*
 * Covers loading static tables from a binary file and the lookup order of system tips. Both run
 * inside a throwaway app folder from TempAppDir, which the other test files use too.
 */
using System;
using System.Collections.Generic;
using System.IO;
using ProtoBuf;
using StaticData;
using Xunit;

/// <summary>
/// Points the app folder (GAME_DATA_DIR) at a new temporary folder until disposed.
/// </summary>
public sealed class TempAppDir : IDisposable
{
    /// <summary>
    /// Captured at construction so Dispose can restore the previous value, null included.
    /// </summary>
    private readonly string m_OldRoot = Environment.GetEnvironmentVariable("GAME_DATA_DIR");
    private readonly string m_Root = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));

    public TempAppDir()
    {
        // The variable is set before the data folder is created, so the folder is made under the
        // new root.
        Environment.SetEnvironmentVariable("GAME_DATA_DIR", m_Root);
        Directory.CreateDirectory(GlobalDefine.AppDir + GlobalDefine.s_StaDataMidDir);
    }

    public string PathOf(string file)
    {
        return GlobalDefine.AppDir + GlobalDefine.s_StaDataMidDir + "/" + file;
    }

    public void Dispose()
    {
        Environment.SetEnvironmentVariable("GAME_DATA_DIR", m_OldRoot);
        Directory.Delete(m_Root, true);
    }
}

public class StaticDataTests
{
    /// <summary>
    /// Field 1 is read back as the row id and field 2 as OnOff, as the asserts on row 9902 show.
    /// </summary>
    [ProtoContract]
    private class Row
    {
        [ProtoMember(1)] public int Id;
        [ProtoMember(2)] public int Value;
    }

    private static void WriteTable(FileStream stream, BinaryWriter writer, string name, params Row[] rows)
    {
        // The name goes through BinaryWriter and is flushed, so its bytes come before the
        // length-prefixed row list that the serializer writes straight to the stream.
        writer.Write(name);
        writer.Flush();
        Serializer.SerializeWithLengthPrefix(stream, new List<Row>(rows), PrefixStyle.Base128, 1);
    }

    [Fact]
    public void LoadStaticBytesKeepsAskedTablesAndSkipsOthers()
    {
        using (TempAppDir dir = new TempAppDir())
        {
            using (FileStream stream = File.Create(dir.PathOf("test.bytes")))
            using (BinaryWriter writer = new BinaryWriter(stream))
            {
                WriteTable(stream, writer, "MusicStaticData", new Row { Id = 9901 });
                WriteTable(stream, writer, "SystemOnOffStaticData", new Row { Id = 9902, Value = 1 }, new Row { Id = 9903 });
            }
            // Only SystemOnOffStaticData is requested, so the music table is skipped. Loaded rows
            // stay readable after the folder is deleted.
            GlobalFunc.LoadStaticBytes("test.bytes", typeof(SystemOnOffStaticData));
        }

        Assert.Equal(1, GlobalFunc.GetStaticDataById<SystemOnOffStaticData>(9902).OnOff);
        Assert.NotNull(GlobalFunc.GetStaticDataById<SystemOnOffStaticData>(9903));
        Assert.Null(GlobalFunc.GetStaticDataById<MusicStaticData>(9901));
    }

    [Fact]
    public void SystemTipsPrecedence()
    {
        using (TempAppDir dir = new TempAppDir())
        {
            File.WriteAllText(dir.PathOf("systemtip.txt"), "T_Code = from file\nT_Dup=first{#n}line\nT_Dup=second\n");
            SystemTipsMgr.LoadSysTip();
        }
        // A server error code beats the file entry. For a key given twice in the file, the first
        // wins. {#n} becomes a newline, spaces around the equals sign are dropped, and an unknown
        // key comes back as itself.
        LoginLogic.loginLogic.m_ErrorCodeDic["T_Code"] = "from server";
        try
        {
            Assert.Equal("from server", SystemTipsMgr.GetSysTip("T_Code"));
            Assert.Equal("first\nline", SystemTipsMgr.GetSysTip("T_Dup"));
            Assert.Equal("T_Unknown", SystemTipsMgr.GetSysTip("T_Unknown"));
        }
        finally
        {
            LoginLogic.loginLogic.m_ErrorCodeDic.Remove("T_Code");
        }
    }
}

using System;
using System.IO;
using UnityEngine;

/// <summary>
/// Writes the client's log entries to a file in the log folder. Without debug logging only warnings,
/// errors and exceptions are kept.
/// </summary>
public class LogFileHandler
{
    private static string s_LogFile = null;
    private static bool s_RecordAll = false;

    public static void InitLogFile(string logDir, bool recordAll)
    {
        Directory.CreateDirectory(logDir);
        s_LogFile = Path.Combine(logDir, "log.txt");
        s_RecordAll = recordAll;
        File.WriteAllText(s_LogFile, DateTime.Now + " log start" + Environment.NewLine);
    }

    public static void RecordLog(string log, string stackTrace, LogType type)
    {
        if (s_LogFile == null || (!s_RecordAll && type == LogType.Log))
            return;

        string line = DateTime.Now + " [" + type + "] " + log + Environment.NewLine;
        if (type == LogType.Error || type == LogType.Exception)
            line += stackTrace + Environment.NewLine;
        File.AppendAllText(s_LogFile, line);
    }
}

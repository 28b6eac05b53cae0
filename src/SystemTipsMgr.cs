/*
 * Loads text tables from plain-text files into static fields and looks tips up by key. Each loader
 * tries its file under GlobalDefine.AppDir first; if that is missing it tries the same path under
 * GlobalDefine.BakDir and logs a warning when neither exists. Key=value files become dictionaries,
 * the loading-tip file becomes a list picked from at random, and the information file becomes one
 * string. The getters read only these static tables, so the matching loader must run first; until
 * then a key lookup returns the key itself.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

public class SystemTipsMgr
{
    #region SysTip
    /// <summary>
    /// Tip texts by key, filled from systemtip.txt and then from TipsCode.GetDramaTips().
    /// </summary>
    static Dictionary<string, string> s_SysTipDic = new Dictionary<string, string>();
    public static void LoadSysTip()
    {
        string fileName = "systemtip.txt";
        string strPath = GlobalDefine.AppDir + GlobalDefine.s_StaDataMidDir + "/" + fileName;
        if (!File.Exists(strPath))
        {
            strPath = GlobalDefine.BakDir + GlobalDefine.s_StaDataMidDir + "/" + fileName;
        }

        if (File.Exists(strPath))
        {
            using (StreamReader ReadStr = new StreamReader(strPath, GlobalDefine.DefaultEncoding))
            {
                // Leading spaces and tabs are trimmed, and trailing ones are trimmed together with
                // stray CR and LF characters.
                char[] startTrim = { ' ', '\t' };
                char[] endTrim = { ' ', '\r', '\n', '\t' };
                string strLine;
                while ((strLine = ReadStr.ReadLine()) != null)
                {
                    strLine = strLine.TrimEnd(endTrim);
                    strLine = strLine.TrimStart(startTrim);
                    if (strLine.Length > 0)
                    {
                        // The line is split at its first '=', so a value may itself contain '=',
                        // and lines without one are skipped. Example: "  LOGIN_FAIL =
                        // Retry{#n}later " gives key "LOGIN_FAIL" and value "Retry", a newline,
                        // then "later".
                        int index = strLine.IndexOf("=");
                        if (index != -1)
                        {
                            string key = strLine.Substring(0, index);
                            key = key.TrimEnd(endTrim);
                            key = key.TrimStart(startTrim);

                            string value = strLine.Substring(index + 1);
                            value = value.TrimEnd(endTrim);
                            value = value.TrimStart(startTrim);

                            // A key already present keeps its first value and later duplicates are
                            // dropped silently. For the same reason, calling the loader again
                            // keeps the old entries.
                            if (!s_SysTipDic.ContainsKey(key))
                            {
                                value = value.Replace("{#n}", "\n");
                                s_SysTipDic.Add(key, value);
                            }
                        }
                    }
                }
                ReadStr.Close();
            }
        }
        else
        {
            UnityEngine.Debug.LogWarning("File not exist: " + strPath);
        }
        {
            var dramaTipDic = TipsCode.GetDramaTips();
            foreach (var item in dramaTipDic)
            {
                if (!s_SysTipDic.ContainsKey(item.Key))
                {
                    s_SysTipDic.Add(item.Key, item.Value);
                }
                else
                {
                    GlobalFunc.LogError("double tips key:"+ item.Key);
                }
            }
        }
    }
    /// <summary>
    /// Error codes from LoginLogic take priority over system tips, and an unknown key is returned
    /// unchanged.
    /// </summary>
    public static string GetSysTip(string key)
    {
        if(LoginLogic.loginLogic.m_ErrorCodeDic.ContainsKey(key))
        {
            return LoginLogic.loginLogic.m_ErrorCodeDic[key];
        }
        if (s_SysTipDic.ContainsKey(key))
        {
            return s_SysTipDic[key];
        }
        return key;
    }
    #endregion

    #region LoadingTip
    /// <summary>
    /// Loading tips in file order. The list is never cleared, so each LoadLoadingTip call appends
    /// the lines again.
    /// </summary>
    static List<string> s_LoadingTipList = new List<string>();
    public static void LoadLoadingTip()
    {
        string fileName = "loadingtip.txt";
        string strPath = GlobalDefine.AppDir + GlobalDefine.s_StaDataMidDir + "/" + fileName;
        if (!File.Exists(strPath))
        {
            strPath = GlobalDefine.BakDir + GlobalDefine.s_StaDataMidDir + "/" + fileName;
        }

        if (File.Exists(strPath))
        {
            using (StreamReader ReadStr = new StreamReader(strPath, GlobalDefine.DefaultEncoding))
            {
                char[] startTrim = { ' ', '\t' };
                char[] endTrim = { ' ', '\r', '\n', '\t' };
                string strLine;
                while ((strLine = ReadStr.ReadLine()) != null)
                {
                    strLine = strLine.TrimEnd(endTrim);
                    strLine = strLine.TrimStart(startTrim);
                    if (strLine.Length > 0)
                    {
                        // Every non-blank trimmed line is one tip; there is no '=' parsing here.
                        s_LoadingTipList.Add(strLine);
                    }
                }
                ReadStr.Close();
            }
        }
        else
        {
            UnityEngine.Debug.LogWarning("File not exist: " + strPath);
        }
    }

    static Dictionary<string , string> s_MultiLanDic = new Dictionary<string, string>();
    public static void LoadMultiLanguagesTip()
    {
        // This table is cleared first, unlike the others, so reloading replaces the previous
        // texts.
        s_MultiLanDic.Clear();
        string fileName = "MultiLanguagesTip.txt";
        string strPath = GlobalDefine.AppDir + GlobalDefine.s_StaDataMidDir + "/" + fileName;
        if (!File.Exists(strPath))
        {
            strPath = GlobalDefine.BakDir + GlobalDefine.s_StaDataMidDir + "/" + fileName;
        }
        // FillDic does the key=value parsing. The fallback path is passed even when it does not
        // exist, and FillDic then logs the warning.
        FillDic(strPath, s_MultiLanDic);
    }

    /// <summary>
    /// Plain lookup; unlike GetSysTip it ignores the error code table.
    /// </summary>
    public static string GetMultiLanguagesTip(string key)
    {
        if (s_MultiLanDic.ContainsKey(key))
        {
            return s_MultiLanDic[key];
        }
        return key;
    }

    /// <summary>
    /// With an empty list the error is logged and the tip is empty.
    /// </summary>
    public static string GetLoadingTip()
    {
        int totalCount = s_LoadingTipList.Count;
        if (totalCount <= 0)
        {
            GlobalFunc.LogError("Loading.txt is null");
            return string.Empty;
        }

        // Random.Range with int arguments excludes the upper bound, so with 5 tips the index is 0
        // to 4.
        int index = UnityEngine.Random.Range(0, totalCount);
        if (index < totalCount)
        {
            return s_LoadingTipList[index]; ;
        }
        return s_LoadingTipList[0];
    }
    #endregion

    #region InformationTip
    /// <summary>
    /// The whole information text; it stays null until a load finds the file, and each later load
    /// replaces it.
    /// </summary>
    static string s_InformationTip = null;

    public static void LoadInformationTip()
    {
        string fileName = "informationtip.txt";
        string strPath = GlobalDefine.AppDir + GlobalDefine.s_StaDataMidDir + "/" + fileName;
        if (!File.Exists(strPath))
        {
            strPath = GlobalDefine.BakDir + GlobalDefine.s_StaDataMidDir + "/" + fileName;
        }

        if (File.Exists(strPath))
        {
            using (StreamReader ReadStr = new StreamReader(strPath, GlobalDefine.DefaultEncoding))
            {
                StringBuilder sb = new StringBuilder();
                string strLine;
                while ((strLine = ReadStr.ReadLine()) != null)
                {
                    // Empty lines are skipped, and the rest are not trimmed. Each line is appended
                    // straight after the previous one with no separator.
                    if (strLine.Length > 0)
                    {
                        // The two-character sequence backslash and n becomes a newline, unlike the
                        // {#n} marker used by the key=value files.
                        strLine = strLine.Replace("\\n", "\n");
                        sb.Append(strLine);
                    }
                }
                s_InformationTip = sb.ToString();
                ReadStr.Close();
            }
        }
        else
        {
            // Only the file name is logged here, not the full path as in the other loaders.
            UnityEngine.Debug.LogWarning("File not exist: " + fileName);
        }
    }

    public static string GetInformationTip()
    {
        return s_InformationTip;
    }
    #endregion

    #region SysIntroTip
    /// <summary>
    /// Intro texts by key from systemintro.txt. They use the same format and first-wins rule as the
    /// system tips, but without the drama tip merge.
    /// </summary>
    static Dictionary<string, string> s_SysIntroTipDic = new Dictionary<string, string>();
    public static void LoadSysIntroTip()
    {
        string fileName = "systemintro.txt";
        string strPath = GlobalDefine.AppDir + GlobalDefine.s_StaDataMidDir + "/" + fileName;
        if (!File.Exists(strPath))
        {
            strPath = GlobalDefine.BakDir + GlobalDefine.s_StaDataMidDir + "/" + fileName;
        }

        if (File.Exists(strPath))
        {
            using (StreamReader ReadStr = new StreamReader(strPath, GlobalDefine.DefaultEncoding))
            {
                char[] startTrim = { ' ', '\t' };
                char[] endTrim = { ' ', '\r', '\n', '\t' };
                string strLine;
                while ((strLine = ReadStr.ReadLine()) != null)
                {
                    strLine = strLine.TrimEnd(endTrim);
                    strLine = strLine.TrimStart(startTrim);
                    if (strLine.Length > 0)
                    {
                        int index = strLine.IndexOf("=");
                        if (index != -1)
                        {
                            string key = strLine.Substring(0, index);
                            key = key.TrimEnd(endTrim);
                            key = key.TrimStart(startTrim);

                            string value = strLine.Substring(index + 1);
                            value = value.TrimEnd(endTrim);
                            value = value.TrimStart(startTrim);

                            if (!s_SysIntroTipDic.ContainsKey(key))
                            {
                                value = value.Replace("{#n}", "\n");
                                s_SysIntroTipDic.Add(key, value);
                            }
                        }
                    }
                }
                ReadStr.Close();
            }
        }
        else
        {
            UnityEngine.Debug.LogWarning("File not exist: " + strPath);
        }
    }
    /// <summary>
    /// Same lookup order as GetSysTip: error codes first, then intro texts, then the key itself.
    /// </summary>
    public static string GetSysIntroTip(string key)
    {
        if (LoginLogic.loginLogic.m_ErrorCodeDic.ContainsKey(key))
        {
            return LoginLogic.loginLogic.m_ErrorCodeDic[key];
        }
        if (s_SysIntroTipDic.ContainsKey(key))
        {
            return s_SysIntroTipDic[key];
        }
        return key;
    }
    #endregion

    /// <summary>
    /// Shared key=value parser. It adds to the given dictionary without clearing it, keeps the
    /// first value of each key and turns {#n} into a newline.
    /// </summary>
    private static void FillDic(string path, Dictionary<string , string> dic)
    {
        if (File.Exists(path))
        {
            using (StreamReader ReadStr = new StreamReader(path, GlobalDefine.DefaultEncoding))
            {
                char[] startTrim = { ' ', '\t' };
                char[] endTrim = { ' ', '\r', '\n', '\t' };
                string strLine;
                while ((strLine = ReadStr.ReadLine()) != null)
                {
                    strLine = strLine.TrimEnd(endTrim);
                    strLine = strLine.TrimStart(startTrim);
                    if (strLine.Length > 0)
                    {
                        int index = strLine.IndexOf("=");
                        if (index != -1)
                        {
                            string key = strLine.Substring(0, index);
                            key = key.TrimEnd(endTrim);
                            key = key.TrimStart(startTrim);

                            string value = strLine.Substring(index + 1);
                            value = value.TrimEnd(endTrim);
                            value = value.TrimStart(startTrim);

                            if (!dic.ContainsKey(key))
                            {
                                value = value.Replace("{#n}", "\n");
                                dic.Add(key, value);
                            }
                        }
                    }
                }
                ReadStr.Close();
            }
        }
        else
        {
            UnityEngine.Debug.LogWarning("File not exist: " + path);
        }
    }
}

using System;
using Protocols;
using UnityEngine;

/// <summary>
/// Bridge to the platform SDK: the platform named at start, and the calls made into the SDK, whose
/// answers come back by message to the GameMain object.
/// </summary>
public class PCommonLogic
{
    private static string s_StrPlatform = string.Empty;
    private static EPID s_PlatformID = EPID.None;

    public static string StrPlatform
    {
        get { return s_StrPlatform; }
        set
        {
            s_StrPlatform = value;
            if (!Enum.TryParse(value, out s_PlatformID))
                s_PlatformID = EPID.None;
        }
    }

    public static EPID PlatformID
    {
        get { return s_PlatformID; }
    }

    public static string CurDeviceOS
    {
        get { return SystemInfo.operatingSystem; }
    }

    /// <summary>
    /// The SDK answers GameMain; the bridge's PCommonReceiver there takes the answers GameMain does not.
    /// </summary>
    public static void InitMessageCallBack()
    {
        PlatformSDK.SetReceiver("GameMain");
        GameObject receiver = GameObject.Find("GameMain");
        if (receiver.GetComponent<PCommonReceiver>() == null)
            receiver.AddComponent<PCommonReceiver>();
    }

    public static void RemoveAllMessageCallback()
    {
        PlatformSDK.SetReceiver(null);
    }

    public static void CallPlatformMethod(string methodName)
    {
        PlatformSDK.Call(methodName, null);
    }

    public static void CallPlatformMethod(string methodName, string[] args)
    {
        PlatformSDK.Call(methodName, args);
    }

    /// <summary>The internal platform has no SDK account: its login is the login window.</summary>
    public static void SendLoginMessage()
    {
        if (PlatformID != EPID.Internal)
            CallPlatformMethod("login");
    }

    public static void SendEnterWorldMessage()
    {
        CallPlatformMethod("enterWorld");
    }

    public static void SendExitWorldMessage()
    {
        CallPlatformMethod("exitWorld");
    }

    public static void GetSelfMMInfo()
    {
        CallPlatformMethod("getSelfInfo");
    }

    public static void SendUserCenterMessage()
    {
        CallPlatformMethod("userCenter");
    }

    public static void SendContactUsMessage()
    {
        CallPlatformMethod("contactUs");
    }
}

// Stands in for the platform sign-in SDK (a sign-in service these machines lack). A plain stand-in:
// it answers a login request by calling the receiver's OnThirdLogin with the account fields in the
// environment variable GAME_PLATFORM_ACCOUNT (a JSON object, e.g. {"userid":"u1","vtoken":"t"}),
// as the native SDK calls back a named GameObject. It takes no payment: a pay call (monthPay, beginpay) is
// answered unpaid, the receiver's OnPayResult getting "-1" (a failed result). Every other call is only logged.
using UnityEngine;

public static class PlatformSDK
{
    public const string AccountVariable = "GAME_PLATFORM_ACCOUNT";

    private static string s_Receiver;

    public static void SetReceiver(string gameObjectName)
    {
        s_Receiver = gameObjectName;
    }

    public static void Call(string method, string[] args)
    {
        Debug.Log("PlatformSDK: " + method + (args == null ? "" : " " + string.Join(" ", args)));
        GameObject receiver = s_Receiver == null ? null : GameObject.Find(s_Receiver);
        if (receiver == null)
            return;
        if (method == "login")
        {
            string account = System.Environment.GetEnvironmentVariable(AccountVariable);
            receiver.SendMessage("OnThirdLogin", string.IsNullOrEmpty(account) ? "{}" : account);
        }
        else if (method == "monthPay" || method == "beginpay")
        {
            receiver.SendMessage("OnPayResult", "-1");
        }
    }
}

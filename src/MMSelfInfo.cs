using System;
using System.Collections;

/// <summary>
/// The platform user's own info, from the JSON that the platform returns
/// ({"userType": 0, "isVip": true, "vipLevel": 1}); a missing field reads as 0 or false.
/// </summary>
public class MMSelfInfo
{
    public EMMUserType UserType = EMMUserType.NormalUser;
    public bool IsMMVIP = false;
    public int MMVIPLevel = 0;

    public void Serialize(string userInfo)
    {
        Hashtable info = MiniJSON.jsonDecode(userInfo) as Hashtable;
        if (info == null)
        {
            return;
        }
        UserType = (EMMUserType)Convert.ToInt32(info["userType"]);
        IsMMVIP = Convert.ToBoolean(info["isVip"]);
        MMVIPLevel = Convert.ToInt32(info["vipLevel"]);
    }
}

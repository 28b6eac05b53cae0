using UnityEngine;

/// <summary>
/// Login data of the platform side.
/// </summary>
public class PLoginLogic
{
    public static PPhoneInfo GetPhotoInfo()
    {
        PPhoneInfo info = new PPhoneInfo();
        info.ChannelName = PCommonLogic.StrPlatform;
        info.PhoneModelName = SystemInfo.deviceModel;
        return info;
    }
}

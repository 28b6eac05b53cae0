using Protocols;

/// <summary>
/// The settings that the server sends at role login (SystemSettingNtf).
/// </summary>
public class ServerSetting
{
    public static ItemSetting ItemSetting;
    public static ChatSetting ChatSetting;
    public static CoupleSetting CoupleSetting;
    public static SceneSetting SceneSetting;
    public static WishSetting WishSetting;
    public static VipItemSetting VipItemSetting;
    public static SwitchSetting SwitchSetting;
    public static DramaSetting DramaSetting;
    public static LoverDateSetting LoverDateSetting;
    public static IndianaSetting IndianaSetting;
    public static LoadingADSetting LoadADSetting;
}

/// <summary>
/// Login settings kept on the device.
/// </summary>
public class PlayerSetting
{
    public static bool RemeberPwd = false;
    public static bool RemeberAccount = false;
    public static string Account = string.Empty;
    public static string AccountPwd = string.Empty;
    public static int LastServerIdFirst = 0;
}

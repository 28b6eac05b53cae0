/// <summary>
/// Client switches: the on-screen log panel, debug logging to file, the heartbeat interval in seconds.
/// </summary>
public class SystemSetting
{
    public static bool ShowPanel = false;
    public static bool ShowDebug = false;
    public static int HeartRate = 10;
}

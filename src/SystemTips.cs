/// <summary>
/// Texts by key (SystemTipsMgr), with the arguments filled into {0}, {1}, ...
/// </summary>
public class SystemTips
{
    public static string GetTipsContent(string key)
    {
        return SystemTipsMgr.GetSysTip(key);
    }

    public static string GetTipsContent(string key, params string[] args)
    {
        // string.Format throws FormatException when the text has a placeholder beyond the given
        // args, for example {2} with only two args.
        return string.Format(SystemTipsMgr.GetSysTip(key), args);
    }

    public static string GetTipsContent(ETipsCode code)
    {
        // The enum member's name is the text key, so ETipsCode.X reads the text stored under "X".
        return GetTipsContent(code.ToString());
    }

    public static string GetTipsContent(ETipsCode code, params string[] args)
    {
        return GetTipsContent(code.ToString(), args);
    }

    public static string GetIntroContent(string key)
    {
        return SystemTipsMgr.GetSysIntroTip(key);
    }
}

using System.Collections.Generic;

/// <summary>
/// Tip texts held in code; SystemTipsMgr merges them after systemtip.txt.
/// </summary>
public class TipsCode
{
    public static Dictionary<string, string> GetDramaTips()
    {
        Dictionary<string, string> tips = new Dictionary<string, string>();
        tips.Add(ETipsCode.Drama_Tips.ToString(), "体力已满");
        tips.Add(ETipsCode.Drama_ThewTips.ToString(), "体力恢复：");
        return tips;
    }
}

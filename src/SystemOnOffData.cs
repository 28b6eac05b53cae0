using System.Collections.Generic;
using Protocols;
using StaticData;

/// <summary>
/// Feature switches from the SystemOnOffStaticData rows (Id = SystemOnOffType, OnOff != 0 is on);
/// a system without a row is off.
/// </summary>
public class SystemOnOffData
{
    private static Dictionary<SystemOnOffType, bool> s_OnOffDic = new Dictionary<SystemOnOffType, bool>();

    public static void InitDate()
    {
        s_OnOffDic.Clear();
        foreach (SystemOnOffStaticData data in StaticDataVisitor.Instance.GetDataEnumerator<SystemOnOffStaticData>())
        {
            s_OnOffDic[(SystemOnOffType)data.Id] = data.OnOff != 0;
        }
    }

    public static bool IsOn(SystemOnOffType type)
    {
        bool isOn;
        return s_OnOffDic.TryGetValue(type, out isOn) && isOn;
    }

    public static void NotAvailableTip()
    {
        CommonUI.Instance.TipsBox.ShowOKTipsBox(new TipsBoxContent(SystemTips.GetTipsContent("System_NotAvailable"), string.Empty));
    }
}

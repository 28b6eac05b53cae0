using System.Collections.Generic;
using StaticData;

/// <summary>
/// VIP privileges and where an item drops.
/// </summary>
public class VipLogic
{
    private static VipLogic s_Instance = null;
    public static VipLogic Instance
    {
        get
        {
            if (s_Instance == null)
            {
                s_Instance = new VipLogic();
            }
            return s_Instance;
        }
    }

    public List<JewelDropConf> GetJewelDropConfByItemId(int itemId)
    {
        List<JewelDropConf> list = new List<JewelDropConf>();
        foreach (JewelDropConf conf in StaticDataVisitor.Instance.GetDataEnumerator<JewelDropConf>())
        {
            if (conf.ItemId == itemId)
            {
                list.Add(conf);
            }
        }
        return list;
    }

    /// <summary>
    /// The percent taken off a cost at this VIP level; 0 without a privilege row.
    /// </summary>
    public int GetReduceConsumptionByVipLevel(int vipLevel)
    {
        foreach (VipPrivilegeConf conf in StaticDataVisitor.Instance.GetDataEnumerator<VipPrivilegeConf>())
        {
            if (conf.VipLevel == vipLevel)
            {
                return conf.ReduceConsumption;
            }
        }
        return 0;
    }
}

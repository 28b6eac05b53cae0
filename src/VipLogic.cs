using System.Collections.Generic;
using Protocols;
using StaticData;

/// <summary>
/// VIP state: the page and fairy the VIP panel opens on, and the player's active fairies; VIP
/// privileges and where an item drops.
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

    public EVipUIActionType ShowAction;
    public EVipSpecialFairy ShowFairyType;
    // Null until the fairy state is known.
    public Dictionary<EVipSpecialFairy, int> VipFairyDic;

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

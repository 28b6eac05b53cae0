/*
 * Builds gem lookup tables from the JewelConf static data. One table maps a made item to its
 * recipe. The other holds chain nodes, where each node records the item it needs and the item it
 * makes. LoadHalosData must run before the getters, which return null for unknown items.
 */
using System.Collections.Generic;
using StaticData;

/// <summary>
/// Production tables: gem recipes by made item and the gem chains built from them.
/// </summary>
public class BuildData
{
    private static BuildData s_Instance = null;
    public static BuildData Instance
    {
        get
        {
            if (s_Instance == null)
            {
                s_Instance = new BuildData();
            }
            return s_Instance;
        }
    }

    private Dictionary<int, JewelConf> m_JewelConfDic = new Dictionary<int, JewelConf>();
    private Dictionary<int, StoneNode> m_StoneNodeDic = new Dictionary<int, StoneNode>();

    /// <summary>
    /// Links each JewelConf's item to the first item of its NeedItem and back.
    /// </summary>
    public void LoadHalosData()
    {
        // Cleared first so that reloading keeps no stale recipes or links.
        m_JewelConfDic.Clear();
        m_StoneNodeDic.Clear();
        foreach (JewelConf conf in StaticDataVisitor.Instance.GetDataEnumerator<JewelConf>())
        {
            // A later config with the same ItemId replaces the earlier one.
            m_JewelConfDic[conf.ItemId] = conf;
            foreach (KeyValuePair<int, int> cost in conf.GetCosteItem())
            {
                StoneNode node = GetOrAddNode(conf.ItemId);
                node.needId = cost.Key;
                node.needCount = cost.Value;
                GetOrAddNode(cost.Key).ParentId = conf.ItemId;
                // Only the first cost is linked. For example, item 20 costing 3 of item 10 and 1
                // of item 15 gives node 20 the fields needId 10 and needCount 3, gives node 10 the
                // ParentId 20, and ignores item 15.
                break;
            }
        }
    }

    private StoneNode GetOrAddNode(int itemId)
    {
        StoneNode node;
        if (!m_StoneNodeDic.TryGetValue(itemId, out node))
        {
            node = new StoneNode();
            m_StoneNodeDic.Add(itemId, node);
        }
        return node;
    }

    public JewelConf GetJewelConfByItemId(int itemId)
    {
        JewelConf conf;
        m_JewelConfDic.TryGetValue(itemId, out conf);
        return conf;
    }

    /// <summary>
    /// Returns null for an item that appears in no chain.
    /// </summary>
    public StoneNode GetNodeByItemId(int itemId)
    {
        StoneNode node;
        m_StoneNodeDic.TryGetValue(itemId, out node);
        return node;
    }
}

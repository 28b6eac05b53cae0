using System.Collections.Generic;
using Protocols;

/// <summary>
/// The player's bag: item counts by item id, as the server sends them.
/// </summary>
public class ItemBagLogic : LogicModule
{
    private static ItemBagLogic s_Instance = null;
    public static ItemBagLogic Instance
    {
        get
        {
            if (s_Instance == null)
            {
                s_Instance = new ItemBagLogic();
            }
            return s_Instance;
        }
    }

    private Dictionary<int, int> m_ItemCounts = new Dictionary<int, int>();

    public override void RegistLogicMsg()
    {
        AttachLogicMsgProcesser((ushort)ProtoID.CMD_ITEM_UPDATE_NTF, OnItemUpdateNtf);
    }

    public override void ClearLogicData()
    {
        m_ItemCounts.Clear();
    }

    public int GetItemCount(int itemId)
    {
        int count;
        m_ItemCounts.TryGetValue(itemId, out count);
        return count;
    }

    private void OnItemUpdateNtf(Protocol protocol)
    {
        foreach (KeyValuePair<int, int> item in ((ItemUpdateNtf)protocol.GetBody()).items)
        {
            m_ItemCounts[item.Key] = item.Value;
        }
    }
}

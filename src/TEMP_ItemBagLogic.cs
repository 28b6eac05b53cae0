// TEMP: stands in for ItemBagLogic (issues 4, 5) until main has it; delete then, keeping GetItemCount.
using System.Collections.Generic;
using Protocols;
using StaticData;

public class ItemBagLogic
{
    public static ItemBagLogic Instance = new ItemBagLogic();

    public Dictionary<EItemType, int> GetAllDefaultClothEquips(ESex sex)
    {
        return new Dictionary<EItemType, int>();
    }

    public int GetItemCount(EItemType type, int itemId)
    {
        return GetItemCount(itemId);
    }

    public int GetItemCount(int itemId)
    {
        return 0;
    }
}

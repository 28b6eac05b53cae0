using System.Collections.Generic;
using Protocols;

/// <summary>
/// The mall's goods, as the mall list gives them.
/// </summary>
public class MomoMallData
{
    private static MomoMallData s_Instance = null;
    public static MomoMallData Instance
    {
        get
        {
            if (s_Instance == null)
            {
                s_Instance = new MomoMallData();
            }
            return s_Instance;
        }
    }

    public readonly List<MomoGoods> MomoGoodsList = new List<MomoGoods>();

    // Null when no good sells the item.
    public MomoGoods GetMomoGoodByItemId(int itemId)
    {
        return MomoGoodsList.Find(good => good.itemId == itemId);
    }
}

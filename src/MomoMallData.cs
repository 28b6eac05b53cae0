using System.Collections.Generic;

/// <summary>
/// Goods of the mall by the item they sell; the mall fills it when it loads.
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

    private Dictionary<int, MomoGoods> m_GoodsByItemId = new Dictionary<int, MomoGoods>();

    public MomoGoods GetMomoGoodByItemId(int itemId)
    {
        MomoGoods goods;
        m_GoodsByItemId.TryGetValue(itemId, out goods);
        return goods;
    }
}

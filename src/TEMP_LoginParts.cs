// TEMP: stands in for issue 5's LoginLogic, ItemBagLogic and PlayerAttrData's types until main has them; delete then.
using System.Collections.Generic;
using Protocols;
using StaticData;

public class LoginLogic
{
    public static LoginLogic loginLogic = new LoginLogic();
    public Dictionary<string, string> m_ErrorCodeDic = new Dictionary<string, string>();
    public string ServerId;
    public string ZoneName;
}

public class ItemBagLogic
{
    public static ItemBagLogic Instance = new ItemBagLogic();
    public Dictionary<ESex, Dictionary<EItemType, int>> m_DefaultCloth = new Dictionary<ESex, Dictionary<EItemType, int>>();

    public Dictionary<EItemType, int> GetAllDefaultClothEquips(ESex sex)
    {
        return m_DefaultCloth.TryGetValue(sex, out Dictionary<EItemType, int> d) ? d : new Dictionary<EItemType, int>();
    }

    public int GetDefaultClothEquip(EItemType type, ESex sex)
    {
        return GetAllDefaultClothEquips(sex)[type];
    }
}

public enum EDGJob { }
public class WishItem { }

// TEMP: stands in for the login (issue 5) and player (issue 4) classes until they land on main.
using System.Collections.Generic;
using UnityEngine;

public class LoginLogic
{
    public static LoginLogic loginLogic = new LoginLogic();
    public Dictionary<string, string> m_ErrorCodeDic = new Dictionary<string, string>();
    public string ZoneName { get; set; }
    public string ServerId { get; set; }
}

public class PlayerAttrData
{
    public Protocols.ESex Sex { get; set; }
    public bool IsVip { get; set; }
    public int VipLevel { get; set; }
    public long CurrencyG { get; set; }
    public long CurrencyM { get; set; }
    public long Coupon { get; set; }
}

public class TEMP_PlayerAttr
{
    public PlayerAttrData AttrData = new PlayerAttrData();
}

public class GamePlayer : MonoBehaviour
{
    public static GamePlayer MainPlayer;
    public TEMP_PlayerAttr PlayerAttr = new TEMP_PlayerAttr();
}

public class ShoppingCartLogic
{
    public static ShoppingCartLogic Instance = new ShoppingCartLogic();
    public void OnQuickBuyItem(int itemId) { }
}

// TEMP: stands in for login (issue 5), player (issue 4), bubble tips (issue 11), the operate panel, system
// intro (issue 15) and the bag (issue 20) until they land on main; delete then.
using System.Collections.Generic;
using Protocols;
using StaticData;
using UnityEngine;

public class LoginLogic
{
    public static LoginLogic loginLogic = new LoginLogic();
    public Dictionary<string, string> m_ErrorCodeDic = new Dictionary<string, string>();
    public string ServerId;
    public string ZoneName;
}

public class PlayerAttrData
{
    public ulong RoleId { get; set; }
    public string Name { get; set; }
    public ESex Sex { get; set; }
    public uint DanceGroupId { get; set; }
    public long CurrencyG { get; set; }
    public long CurrencyM { get; set; }
    public long Coupon { get; set; }
    public bool HasDanceGroup() { return DanceGroupId != 0; }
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

public class GameMain : MonoBehaviour
{
    public static GameMain maingame;
}

public class TEMP_BubbleTips
{
    public string m_LastTip;
    public void Push(string tip, bool isForceShow = false) { m_LastTip = tip; }
}

public class TEMP_OperatePanel
{
    public ulong m_RoleId;
    public void InitView(EOperateFromType type, object data, ulong roleId) { m_RoleId = roleId; }
}

public static class TEMP_CommonUIExtension
{
    private static readonly TEMP_BubbleTips s_BubbleTips = new TEMP_BubbleTips();
    private static readonly TEMP_OperatePanel s_OperatePanel = new TEMP_OperatePanel();
    extension(CommonUI ui)
    {
        public TEMP_BubbleTips BubbleTips { get { return s_BubbleTips; } }
        public TEMP_OperatePanel OperatePanel { get { return s_OperatePanel; } }
    }

    public static bool IsEquip(this ItemStaticData data) { return false; }
}

public class SystemIntro : MonoBehaviour
{
    public void ShowView(string content) { gameObject.SetActive(true); }
    public void HideView() { gameObject.SetActive(false); }
}

public class ItemBagLogic
{
    public static ItemBagLogic Instance = new ItemBagLogic();
    public int GetItemCount(int itemId) { return 0; }

    // Real members of issue 12, to move into ItemBagLogic when it lands.
    private readonly Dictionary<int, BasicItem> m_Items = new Dictionary<int, BasicItem>();

    public BasicItem GetItem(int itemId)
    {
        BasicItem item;
        m_Items.TryGetValue(itemId, out item);
        return item;
    }

    /// <summary>
    /// The resource a pay type spends: a coupon for CouponOrCurrencyM, else the currency it names.
    /// </summary>
    public GameResourceTypes GetMoneyTypeByPayType(EPayType payType)
    {
        switch (payType)
        {
            case EPayType.CouponOrCurrencyM:
                return GameResourceTypes.Coupon;
            case EPayType.CurrencyM:
            case EPayType.OnlyCurrencyM:
            case EPayType.PriorBlindCurrencyM:
                return GameResourceTypes.CurrencyM;
            case EPayType.CurrencyG:
                return GameResourceTypes.CurrencyG;
            default:
                return GameResourceTypes.Invalid;
        }
    }

    public long GetResCount(short resType)
    {
        PlayerAttrData attr = GamePlayer.MainPlayer.PlayerAttr.AttrData;
        switch ((GameResourceTypes)resType)
        {
            case GameResourceTypes.CurrencyG:
                return attr.CurrencyG;
            case GameResourceTypes.CurrencyM:
                return attr.CurrencyM;
            case GameResourceTypes.Coupon:
                return attr.Coupon;
            default:
                return 0;
        }
    }
}

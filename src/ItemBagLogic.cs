/*
 * Keeps the client's bag state and turns pay and resource types into amounts of money.
 * InitDefaultEquip copies the default clothes given at login. RegistLogicMsg attaches
 * OnItemUpdateNtf, which sets each count and adds or removes the matching BasicItem, so the count
 * table and the item table change together. ClearLogicData empties both of these tables at logout
 * but keeps the default clothes. GetResCount reads the main player's attribute data, so it needs
 * GamePlayer.MainPlayer to be set.
 */
using System.Collections.Generic;
using Protocols;
using StaticData;

/// <summary>
/// The player's bag; at login it keeps the default clothes of each sex that the server sent. Item
/// counts by item id, and the items held with their time left, come with ItemUpdateNtf.
/// </summary>
public class ItemBagLogic : LogicModule
{
    private static ItemBagLogic s_ItemBagLogic = null;
    public static ItemBagLogic Instance
    {
        get
        {
            if (s_ItemBagLogic == null)
            {
                s_ItemBagLogic = new ItemBagLogic();
            }
            return s_ItemBagLogic;
        }
    }

    private Dictionary<EItemType, int> m_MaleDefaultCloth = new Dictionary<EItemType, int>();
    private Dictionary<EItemType, int> m_FemaleDefaultCloth = new Dictionary<EItemType, int>();
    private Dictionary<int, int> m_ItemCounts = new Dictionary<int, int>();

    public void InitDefaultEquip(Dictionary<EItemType, int> maleCloth, Dictionary<EItemType, int> femaleCloth)
    {
        // New dictionaries are built, so later changes to the caller's dictionaries do not reach
        // the bag.
        m_MaleDefaultCloth = new Dictionary<EItemType, int>(maleCloth);
        m_FemaleDefaultCloth = new Dictionary<EItemType, int>(femaleCloth);
    }

    public Dictionary<EItemType, int> GetAllDefaultClothEquips(ESex sex)
    {
        // Any sex other than Male gets the female set. The caller gets the bag's own dictionary,
        // not a copy, so editing it changes the bag.
        return sex == ESex.Male ? m_MaleDefaultCloth : m_FemaleDefaultCloth;
    }

    /// <summary>
    /// 0 when the sex has no default item of that type.
    /// </summary>
    public int GetDefaultClothEquip(EItemType type, ESex sex)
    {
        int itemId;
        GetAllDefaultClothEquips(sex).TryGetValue(type, out itemId);
        return itemId;
    }

    public override void RegistLogicMsg()
    {
        AttachLogicMsgProcesser((ushort)ProtoID.CMD_ITEM_UPDATE_NTF, OnItemUpdateNtf);
    }

    public override void ClearLogicData()
    {
        // The default clothes are left as they are, because only the server's login data fills
        // them.
        m_ItemCounts.Clear();
        m_Items.Clear();
    }

    public int GetItemCount(int itemId)
    {
        int count;
        // An item id the bag has never been told about gives a count of 0.
        m_ItemCounts.TryGetValue(itemId, out count);
        return count;
    }

    private void OnItemUpdateNtf(Protocol protocol)
    {
        ItemUpdateNtf ntf = (ItemUpdateNtf)protocol.GetBody();
        foreach (KeyValuePair<int, int> item in ntf.items)
        {
            // The count is stored even when it is 0. For example, an entry (id, 3) with no
            // leftTimes entry stores 3 and a BasicItem whose m_nLeftLiveTime is 0.
            m_ItemCounts[item.Key] = item.Value;
            // A count of 0 means the bag no longer holds the item.
            if (item.Value > 0)
            {
                int leftTime;
                ntf.leftTimes.TryGetValue(item.Key, out leftTime);
                m_Items[item.Key] = new BasicItem { m_nLeftLiveTime = leftTime, ItemInfo = GlobalFunc.GetStaticDataById<ItemStaticData>(item.Key) };
            }
            else
            {
                m_Items.Remove(item.Key);
            }
        }
    }

    public int GetItemCount(EItemType type, int itemId)
    {
        // The count depends on the item id alone.
        return GetItemCount(itemId);
    }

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
        // A resType outside the three listed resources returns 0.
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

using System;
using System.Collections;
using System.Collections.Generic;
using StaticData;

/// <summary>
/// The items a player wears, one per EItemType slot. The *Logic calls change only this table;
/// TryOnCloth, TryOffCloth and InitClothBody also rebuild the body from it. Taking an item off
/// puts the default cloth of its slot for the player's sex back on, where there is one.
/// </summary>
public class RoleFitting
{
    private GamePlayer m_OwnerPlayer = null;
    private ItemStaticData[] m_szCloths = new ItemStaticData[(int)EItemType.Max];

    public RoleFitting(GamePlayer ownerPlayer)
    {
        m_OwnerPlayer = ownerPlayer;
    }

    public ItemStaticData GetCloth(EItemType eType)
    {
        return m_szCloths[(int)eType];
    }

    public void ChangeCloth(EItemType eType, ItemStaticData item)
    {
        m_szCloths[(int)eType] = item;
    }

    public bool IsOnCloth(ItemStaticData item)
    {
        ItemStaticData onItem = item != null ? GetCloth((EItemType)item.Type) : null;
        return onItem != null && onItem.Id == item.Id;
    }

    public void TryOnClothLogic(ItemStaticData item)
    {
        ChangeCloth((EItemType)item.Type, item);
    }

    public void TryOffClothLogic(ItemStaticData item)
    {
        if (IsOnCloth(item))
        {
            EItemType eType = (EItemType)item.Type;
            Protocols.ESex eSex = m_OwnerPlayer.PlayerAttr.AttrData.Sex;
            ItemStaticData defaultItem = null;
            if (ItemBagLogic.Instance.GetAllDefaultClothEquips(eSex).ContainsKey(eType))
            {
                defaultItem = GlobalFunc.GetStaticDataById<ItemStaticData>(ItemBagLogic.Instance.GetDefaultClothEquip(eType, eSex));
            }
            ChangeCloth(eType, defaultItem);
        }
    }

    public IEnumerator TryOnCloth(ItemStaticData item)
    {
        TryOnClothLogic(item);
        return ChangeBodyPart((EItemType)item.Type);
    }

    public IEnumerator TryOffCloth(ItemStaticData item)
    {
        TryOffClothLogic(item);
        return ChangeBodyPart((EItemType)item.Type);
    }

    /// <summary>
    /// Wears what the player's attributes hold: each attribute named after a slot gives its item.
    /// </summary>
    public void InitClothInfo()
    {
        Array.Clear(m_szCloths, 0, m_szCloths.Length);
        PlayerAttrData attrData = m_OwnerPlayer.PlayerAttr.AttrData;
        foreach (string key in attrData.GetAttrDic().Keys)
        {
            if (Enum.IsDefined(typeof(EItemType), key))
            {
                ChangeCloth((EItemType)Enum.Parse(typeof(EItemType), key), GlobalFunc.GetStaticDataById<ItemStaticData>(attrData.GetAttrOfInt(key)));
            }
        }
    }

    /// <summary>
    /// Rebuilds the whole body from the table; empty slots lose their parts.
    /// </summary>
    public IEnumerator InitClothBody()
    {
        Dictionary<EItemType, ItemStaticData> dicFittingInfo = new Dictionary<EItemType, ItemStaticData>();
        for (EItemType eType = EItemType.None + 1; eType < EItemType.Max; ++eType)
        {
            dicFittingInfo[eType] = GetCloth(eType);
        }
        IEnumerator itor = m_OwnerPlayer.RoleBody.ChangeNormalInfo(dicFittingInfo);
        while (itor.MoveNext())
        {
            yield return null;
        }
        itor = m_OwnerPlayer.RoleBody.RebuildBody();
        while (itor.MoveNext())
        {
            yield return null;
        }
    }

    private IEnumerator ChangeBodyPart(EItemType eType)
    {
        IEnumerator itor = m_OwnerPlayer.RoleBody.ChangeNormalInfo(eType, GetCloth(eType));
        while (itor.MoveNext())
        {
            yield return null;
        }
        itor = m_OwnerPlayer.RoleBody.RebuildBody();
        while (itor.MoveNext())
        {
            yield return null;
        }
    }
}

using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One step of a gem chain: the item and how many the bag holds; a click passes the item id on.
/// </summary>
public class GemstoneTagItem : CommonItemBase
{
    [SerializeField]
    Text m_Quantity;

    int m_ItemId;
    Action<int> m_ClickAction;

    public void Init(int itemId, bool isDebris, Action<int> clickAc)
    {
        m_ItemId = itemId;
        m_ClickAction = clickAc;
        InitItem(itemId, false, false);
        RefreshQuantity();
    }

    public void RefreshQuantity()
    {
        m_Quantity.text = ItemBagLogic.Instance.GetItemCount(m_ItemId).ToString();
    }

    public void OnItemClick()
    {
        if (m_ClickAction != null)
        {
            m_ClickAction(m_ItemId);
        }
    }
}

using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A material slot: owned count over needed count; a click passes the item id on.
/// </summary>
public class SynthetizeMaterialItem : CommonItemBase
{
    [SerializeField]
    Text m_Quantity;

    int m_ItemId;
    int m_NeedNum;
    Action<int> m_ClickAction;

    public void Init(int itemId, int num, Action<int> clickAc)
    {
        m_ItemId = itemId;
        m_NeedNum = num;
        m_ClickAction = clickAc;
        InitItem(itemId, false, false);
    }

    public void SetItemNum(int count)
    {
        m_Quantity.text = count + "/" + m_NeedNum;
    }

    public void OnItemClick()
    {
        if (m_ClickAction != null)
        {
            m_ClickAction(m_ItemId);
        }
    }
}

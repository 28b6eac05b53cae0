using UnityEngine;

/// <summary>
/// Base of an item slot: the item's row, looked up by id.
/// </summary>
public class CommonItemBase : MonoBehaviour
{
    private StaticData.ItemStaticData m_ItemStaticData;

    public StaticData.ItemStaticData ItemStaticData
    {
        get { return m_ItemStaticData; }
    }

    public void InitItem(int itemId, bool showTips, bool showCount)
    {
        m_ItemStaticData = GlobalFunc.GetStaticDataById<StaticData.ItemStaticData>(itemId);
    }

    public void SetViewVisible(bool visible)
    {
        gameObject.SetActive(visible);
    }
}

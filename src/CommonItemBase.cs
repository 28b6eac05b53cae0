using UnityEngine;

/// <summary>
/// Base of the item slots: the item shown, by id.
/// </summary>
public class CommonItemBase : MonoBehaviour
{
    protected int m_ItemId;

    public StaticData.ItemStaticData ItemStaticData
    {
        get { return GlobalFunc.GetStaticDataById<StaticData.ItemStaticData>(m_ItemId); }
    }

    public void InitItem(int itemId, bool showTips, bool showCount = false)
    {
        m_ItemId = itemId;
    }

    public void SetViewVisible(bool flag)
    {
        gameObject.SetActive(flag);
    }

    // Icons are not loaded from atlases yet, so there is nothing to release.
    public void ReleaseAtlas()
    {
    }

    public void ShowDetailView()
    {
        ItemDetailViewModel model = new ItemDetailViewModel();
        model.ItemId = m_ItemId;
        CommonUI.Instance.ItemDetailView.ShowUI(null, model, true);
    }
}

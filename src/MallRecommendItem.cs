using StaticData;
using UnityEngine;

/// <summary>
/// A recommended item of the outfit page: a click tries it on the shown model, or off again.
/// </summary>
public class MallRecommendItem : MonoBehaviour
{
    [SerializeField]
    private GameObject m_TryOffMark;

    public int m_ItemId;
    private ActivityCenterMallRecommend m_Page;

    public void Refresh(CommonItemInfo info, ActivityCenterMallRecommend page)
    {
        m_ItemId = info.ItemId;
        m_Page = page;
    }

    // isOn: the shown model wears the item.
    public void RefreshButton(bool isOn)
    {
        m_TryOffMark.SetActive(isOn);
    }

    public void OnClick()
    {
        ItemStaticData item = GlobalFunc.GetStaticDataById<ItemStaticData>(m_ItemId);
        if (m_Page.IsItemTryOn(this))
        {
            m_Page.OnTryOffCloth(item);
        }
        else
        {
            m_Page.OnTryOnCloth(item);
        }
    }

    // The icon is not loaded from an atlas yet, so there is nothing to release.
    public void Release()
    {
    }
}

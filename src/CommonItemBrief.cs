using StaticData;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A small item view: the item's name and, when positive, its count.
/// </summary>
public class CommonItemBrief : MonoBehaviour
{
    [SerializeField]
    private Text m_NameText;

    [SerializeField]
    private Text m_CountText;

    public void InitItem(CommonItemInfo info, bool showTips, bool showName)
    {
        ItemStaticData data = GlobalFunc.GetStaticDataById<ItemStaticData>(info.ItemId);
        m_NameText.text = showName && data != null ? data.Name : string.Empty;
        m_CountText.text = info.Count > 0 ? info.Count.ToString() : string.Empty;
    }

    public void SetViewVisible(bool visible)
    {
        gameObject.SetActive(visible);
    }
}

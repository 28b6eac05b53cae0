using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A reward of the VIP panel, showing its count.
/// </summary>
public class VipRewardItem : MonoBehaviour
{
    [SerializeField]
    private Text m_CountText;

    public void InitItem(CommonItemInfo info, bool showTips, bool showDetail)
    {
        m_CountText.text = info.Count.ToString();
    }

    public void SetViewVisible(bool flag)
    {
        gameObject.SetActive(flag);
    }

    // Icons are not loaded from atlases, so there is nothing to release.
    public void ReleaseAtlas()
    {
    }
}

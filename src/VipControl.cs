using UnityEngine;

/// <summary>
/// The VIP panel, a CommonUI part; it opens on its daily reward page.
/// </summary>
public class VipControl : MonoBehaviour
{
    [SerializeField]
    private VipDailyRewardInfo m_DailyRewardInfo;

    public void ShowUI(Transform parentTran = null, object uiData = null, bool top = false)
    {
        if (parentTran != null)
        {
            transform.SetParent(parentTran, false);
        }
        if (top)
        {
            transform.SetAsLastSibling();
        }
        gameObject.SetActive(true);
        m_DailyRewardInfo.SetVisible(true);
    }
}

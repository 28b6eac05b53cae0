using Protocols;
using UnityEngine;

/// <summary>
/// A chest row of the discount gift package: its chest, and the page and activity it belongs to.
/// </summary>
public class ActivityChestElem : MonoBehaviour
{
    private ActivityContent m_ActivityContent;
    private int m_ActivityId;
    private DiscountGiftPackageTarget m_Target;

    public void SetNeedFactor(ActivityContent content, int activityId)
    {
        m_ActivityContent = content;
        m_ActivityId = activityId;
    }

    public void Refresh(DiscountGiftPackageTarget target)
    {
        m_Target = target;
    }
}

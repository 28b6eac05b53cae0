using UnityEngine;

/// <summary>
/// 军团战报名: the enroll view of the guild battle box; without a guild it opens offline.
/// </summary>
public class GBEnrollView : MonoBehaviour
{
    private GBBox m_Parent;

    public void SetParent(GBBox parent)
    {
        m_Parent = parent;
    }

    public void ShowView(bool online)
    {
        gameObject.SetActive(true);
    }
}

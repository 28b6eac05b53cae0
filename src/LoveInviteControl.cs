using UnityEngine;

/// <summary>
/// The shared date-invitation panel; ShowInvitedView opens it to invite the given lover.
/// </summary>
public class LoveInviteControl : MonoBehaviour
{
    private ulong m_LoverId;

    public void ShowInvitedView(ulong loverId)
    {
        m_LoverId = loverId;
        gameObject.SetActive(true);
    }
}

using UnityEngine;

/// <summary>
/// The guide that points at places in a window: ShowUI attaches it to the window, Free returns it
/// to CommonUI hidden.
/// </summary>
public class CommonGuideControl : MonoBehaviour
{
    private GuidePosData[] m_PosDatas;

    public void ShowUI(Transform parentTran, GuidePosData[] posDatas)
    {
        m_PosDatas = posDatas;
        transform.SetParent(parentTran, false);
        gameObject.SetActive(true);
    }

    public void Free()
    {
        m_PosDatas = null;
        transform.SetParent(CommonUI.Instance.GetTransform(), false);
        gameObject.SetActive(false);
    }
}

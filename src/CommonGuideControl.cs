using UnityEngine;

/// <summary>
/// The guide that points at places in a window: ShowUI attaches it to the window at the first
/// place, with a quest's text in its bubble when one is given; Free returns it to CommonUI hidden.
/// </summary>
public class CommonGuideControl : MonoBehaviour
{
    [SerializeField] private GuideText m_GuideText;

    private GuidePosData[] m_PosDatas;

    public void ShowUI(Transform parentTran, GuidePosData[] posDatas, string text = null)
    {
        m_PosDatas = posDatas;
        transform.SetParent(parentTran, false);
        transform.position = m_PosDatas[0].Position;
        gameObject.SetActive(true);
        m_GuideText.gameObject.SetActive(text != null);
        if (text != null)
        {
            m_GuideText.SetText(text);
            m_GuideText.AdjustPosition();
        }
    }

    public void Free()
    {
        m_PosDatas = null;
        transform.SetParent(CommonUI.Instance.GetTransform(), false);
        gameObject.SetActive(false);
    }
}

using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A reward of a claim row, showing its count.
/// </summary>
public class ActivityRewardItem : MonoBehaviour
{
    [SerializeField]
    private Text m_CountText;

    public void InitItem(CommonItemInfo info, bool showTips)
    {
        m_CountText.text = info.Count.ToString();
    }

    public void SetViewVisible(bool flag)
    {
        gameObject.SetActive(flag);
    }
}

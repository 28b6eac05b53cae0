using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A big reward of the secret zone, showing its count.
/// </summary>
public class SecretZoneRewardItem : MonoBehaviour
{
    [SerializeField]
    private Text m_CountText;

    public void InitItem(CommonItemInfo info, int quality)
    {
        m_CountText.text = info.Count.ToString();
    }

    public void SetViewVisible(bool flag)
    {
        gameObject.SetActive(flag);
    }
}

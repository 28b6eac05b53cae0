using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A draw record of the secret zone: who drew, and how many.
/// </summary>
public class SecretZoneRecordItem : MonoBehaviour
{
    [SerializeField]
    private Text m_RoleName;
    [SerializeField]
    private Text m_CountText;

    public void InitItem(string roleName, int itemId, int itemCount, int itemDuration)
    {
        m_RoleName.text = roleName;
        m_CountText.text = itemCount.ToString();
        SetViewVisible(true);
    }

    public void SetViewVisible(bool flag)
    {
        gameObject.SetActive(flag);
    }
}

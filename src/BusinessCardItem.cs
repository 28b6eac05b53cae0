using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A player's profile card.
/// </summary>
public class BusinessCardItem : MonoBehaviour
{
    [SerializeField]
    private Text m_NameTxt;

    public void RefreshUI(BusinessCardInfo info)
    {
        m_NameTxt.text = info.RoleName;
    }
}

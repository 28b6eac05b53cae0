using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A panel with a system's rules or intro text.
/// </summary>
public class SystemIntro : MonoBehaviour
{
    [SerializeField]
    private Text m_IntroTxt;

    public void ShowView(string text)
    {
        m_IntroTxt.text = text;
        gameObject.SetActive(true);
    }
}

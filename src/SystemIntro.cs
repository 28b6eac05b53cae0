using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Panel showing a system's rules text.
/// </summary>
public class SystemIntro : MonoBehaviour
{
    [SerializeField] private Text m_TxtContent;

    public void ShowView(string content)
    {
        m_TxtContent.text = content;
        gameObject.SetActive(true);
    }

    public void HideView()
    {
        gameObject.SetActive(false);
    }
}

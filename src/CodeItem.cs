using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One draw code; a won code is marked.
/// </summary>
public class CodeItem : MonoBehaviour
{
    [SerializeField] private Text m_CodeTxt;
    [SerializeField] private GameObject m_WonObj;

    public void InitItem(string code, bool won)
    {
        m_CodeTxt.text = code;
        m_WonObj.SetActive(won);
    }

    public float GetPreferredHeight()
    {
        return m_CodeTxt.preferredHeight;
    }
}

using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A progress bar: the fill shows cur of max; a given text shows "cur/max".
/// </summary>
public class MyProgress : MonoBehaviour
{
    [SerializeField]
    private Image m_Fill;

    public void Init(int cur, int max, Text text = null)
    {
        m_Fill.fillAmount = max > 0 ? Mathf.Clamp01((float)cur / max) : 0f;
        if (text != null)
        {
            text.text = cur + "/" + max;
        }
    }
}

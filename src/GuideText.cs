/*
 * Guide speech bubble that sizes its background to the text and shifts it sideways to stay between
 * two screen-edge markers. SetText fills and resizes the bubble. AdjustPosition reads Size, so it
 * should run after SetText.
 */
using UnityEngine;
using UnityEngine.UI;

public class GuideText : MonoBehaviour
{
    [SerializeField]
    private Text m_Text;

    [SerializeField]
    private RectTransform m_Bg;

    /// <summary>
    /// Text narrower than the minimum gets the narrow bubble; all other text gets the wide one.
    /// </summary>
    private float m_MinWidth = 180.0f;
    private float m_MaxWidth = 220.0f;

    /// <summary>
    /// this size containt padding
    /// </summary>
    public Vector2 Size
    {
        get
        {
            return m_Bg.sizeDelta;
        }
    }

    public void SetText(string str)
    {
        Vector2 bgSize = m_Bg.sizeDelta;
        m_Text.text = str;
        // The width is one of two fixed values plus 20, so 200 or 240. The height is the preferred
        // height plus 20 above and 20 below: a preferred height of 30 gives 70.
        if (m_Text.preferredWidth < m_MinWidth)
        {
            bgSize.x = m_MinWidth + 20.0f;
            bgSize.y = m_Text.preferredHeight + 2 * 20.0f;
            m_Bg.sizeDelta = bgSize;
        }
        else
        {
            bgSize.x = m_MaxWidth + 20.0f;
            bgSize.y = m_Text.preferredHeight + 2 * 20.0f;
            m_Bg.sizeDelta = bgSize;
        }
        // Recenters the background; AdjustPosition applies any edge offset afterward.
        m_Bg.anchoredPosition3D = Vector3.zero;

        // 弹框的尺寸与气泡的尺寸相同
        GetComponent<RectTransform>().sizeDelta = m_Bg.sizeDelta;
    }


    public void AdjustPosition()
    {
        // Converting the markers into local space makes their x values the distances from the
        // bubble's center to the left and right edges.
        Vector3 tlPos = this.transform.InverseTransformPoint(GameMain.maingame.m_TLRecttPoint.position);
        Vector3 brPos = this.transform.InverseTransformPoint(GameMain.maingame.m_BRRecttPoint.position);

        float offsetX = 0;
        // If the left edge is closer than half the width, the bubble shifts right by the overlap:
        // with width 240 and the left edge at -100, the offset is 20. If the right edge is at 100
        // instead, the offset is -20. The left edge is checked first.
        if (Mathf.Abs(tlPos.x) < Size.x / 2)
        {
            offsetX = Size.x / 2 - Mathf.Abs(tlPos.x);
        }
        else if (Mathf.Abs(brPos.x) < Size.x / 2)
        {
            offsetX = Mathf.Abs(brPos.x) - Size.x / 2;
        }

        m_Bg.anchoredPosition3D = new Vector3(offsetX, 0, 0);
    }
}

using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The image of a dance grade.
/// </summary>
public class ScoreLevel : MonoBehaviour
{
    [SerializeField]
    private Image m_GradeImg;
    [SerializeField]
    private Sprite[] m_GradeSprites;

    public void RefreshUI(int grade)
    {
        m_GradeImg.sprite = m_GradeSprites[grade];
    }
}

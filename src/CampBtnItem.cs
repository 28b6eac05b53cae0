using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A camp button (Camp<id>) of the chosen story, coloured by the camp's place; a click selects the camp.
/// </summary>
public class CampBtnItem : MonoBehaviour
{
    [SerializeField] private Button m_Btn;
    [SerializeField] private Image m_BtnImg;
    [SerializeField] private Sprite[] m_ColorSprites;
    [SerializeField] private Text m_TxtName;
    [SerializeField] private GameObject m_SelectedMark;

    private int m_CampId;

    public void InitCampBtn(DramaControl control, Transform parent)
    {
        transform.SetParent(parent, false);
        m_Btn.onClick.AddListener(() => control.SelectCamp(m_CampId));
    }

    public void RefreshBtn(ECampColor color, int campId, string name)
    {
        m_CampId = campId;
        gameObject.name = "Camp" + campId;
        m_BtnImg.sprite = m_ColorSprites[(int)color];
        m_TxtName.text = name;
        gameObject.SetActive(true);
    }

    public void ChangeBtnStatus(bool selected)
    {
        m_SelectedMark.SetActive(selected);
    }
}

/*
 * Shows one exhibition ornament. SetParentAndControl must run before OnClick, which reports the
 * ornament id to the view, and Init must run before ChangeHightLightState, which compares that id.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One costume ornament of the exhibition page: its item name and a highlight when selected.
/// </summary>
public class ExhibitionItem : MonoBehaviour
{
    [SerializeField]
    Text m_Name;

    [SerializeField]
    GameObject m_HighLight;

    ExhibitionHallControl m_Control;
    ExhibitionView m_View;
    StaticData.CostumeOrnament m_Ornament;

    public void SetParentAndControl(ExhibitionHallControl control, ExhibitionView view)
    {
        m_Control = control;
        m_View = view;
    }

    public void Init(StaticData.CostumeOrnament ornament, int index, EExhibitionLevel level)
    {
        m_Ornament = ornament;
        m_HighLight.SetActive(false);
        StaticData.ItemStaticData item = GlobalFunc.GetStaticDataById<StaticData.ItemStaticData>(ornament.Id);
        // An id missing from the item table leaves the name blank.
        m_Name.text = item == null ? string.Empty : item.Name;
    }

    public void ChangeHightLightState(int id)
    {
        // Lights only when the given id is this ornament's, so calling it on every item with the
        // clicked id leaves only the matching items lit.
        m_HighLight.SetActive(m_Ornament.Id == id);
    }

    public void SetViewVisible(bool visible)
    {
        gameObject.SetActive(visible);
    }

    public void OnClick()
    {
        m_View.UpdateGoodsHightLightState(m_Ornament.Id);
    }
}

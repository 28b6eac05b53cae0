using UnityEngine;

/// <summary>
/// The exhibition hall window: the costume ornaments of the player's sex, paged.
/// </summary>
public class ExhibitionHallControl : UIWindow
{
    [SerializeField]
    ExhibitionView m_ExhibitionView;

    protected override void ReadyToShow(object uiData)
    {
        m_ExhibitionView.ShowView(GamePlayer.MainPlayer.PlayerAttr.AttrData.Sex, EExhibitionLevel.Normal, EExhibitonGroupType.Costume);
    }

    public void OnClickClose()
    {
        UIManager.HideUI(WndID);
    }
}

using UnityEngine;

/// <summary>
/// The dance wait room; its team button opens the team panel (TeamBtnsView), hidden on show.
/// </summary>
public class UI_WaitRoom : UIWindow
{
    [SerializeField]
    private TeamBtnsView m_TeamBtnsView;

    protected override void PrepareToShow(object uiData)
    {
        m_TeamBtnsView.gameObject.SetActive(false);
    }

    public void OnClickTeamBtn()
    {
        m_TeamBtnsView.gameObject.SetActive(true);
    }
}

using Protocols;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The dance wait room; its team button opens the team panel (TeamBtnsView), hidden on show. The
/// team type toggles show the room's type and each team's particle its colour, on show and as the
/// room state arrives. Its select and start buttons take a room-setup quest's guide from step to step.
/// </summary>
public class UI_WaitRoom : UIWindow
{
    [SerializeField]
    private TeamBtnsView m_TeamBtnsView;

    [SerializeField]
    private TeamTypeGroup m_TeamTypeGroup;

    // One for each team, Team1 first.
    [SerializeField]
    private TeamParticle[] m_TeamParticles;

    [SerializeField]
    private Button m_SelectBtn;

    [SerializeField]
    private Button m_StartBtn;

    protected override void PrepareToShow(object uiData)
    {
        m_TeamBtnsView.gameObject.SetActive(false);
        RefreshRoom();
    }

    protected override void OnDoEnable()
    {
        GuideData.Instance.RegisterResponse(EGuideStep.SetWaitRoom_ClickSelect, () => ShowGuide(m_SelectBtn));
        GuideData.Instance.RegisterResponse(EGuideStep.SetWaitRoom_ClickStart, () => ShowGuide(m_StartBtn));
        GuideData.Instance.RegisterResponse(EGuideStep.SetWaitRoom_EndClick, HideGuide);
        AttachUIMsgProcessor((ushort)ProtoID.CMD_DANCESCENE_WaitRoomStateNtf, protocol => RefreshRoom());
    }

    protected override void ReadyToShow(object uiData)
    {
        GuideData.Instance.Trigger(EGuideStep.SetWaitRoom_ClickSelect);
    }

    protected override void OnDoDisable()
    {
        DetachUIMsgProcessor((ushort)ProtoID.CMD_DANCESCENE_WaitRoomStateNtf);
    }

    public void OnClickTeamBtn()
    {
        m_TeamBtnsView.gameObject.SetActive(true);
    }

    /// <summary>
    /// Choosing a song and starting the dance are not in the program; the clicks step the guide on.
    /// </summary>
    public void OnClickSelect()
    {
        GuideData.Instance.Trigger(EGuideStep.SetWaitRoom_ClickStart);
    }

    public void OnClickStart()
    {
        GuideData.Instance.Trigger(EGuideStep.SetWaitRoom_EndClick);
    }

    private void RefreshRoom()
    {
        m_TeamTypeGroup.InitToggles(WaitRoomLogic.waitRoomlogic.TeamType);
        for (int i = 0; i < m_TeamParticles.Length && i < WaitRoomLogic.waitRoomlogic.TeamColors.Count; i++)
        {
            uint color = WaitRoomLogic.waitRoomlogic.TeamColors[i];
            m_TeamParticles[i].SetStartColor(new Color32((byte)(color >> 24), (byte)(color >> 16), (byte)(color >> 8), (byte)color));
        }
    }

    private void ShowGuide(Button target)
    {
        RectTransform rectTransform = target.GetComponent<RectTransform>();
        CommonUI.Instance.CommonGuide.ShowUI(UICanvas.transform, new GuidePosData[] { new GuidePosData(rectTransform.position, rectTransform.rect) }, GuideData.Instance.CurrentProc.TaskDesc);
    }

    private void HideGuide()
    {
        if (CommonUI.Instance.CommonGuide.transform.parent == UICanvas.transform)
        {
            CommonUI.Instance.CommonGuide.Free();
        }
    }
}

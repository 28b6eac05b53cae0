using Protocols;
using UnityEngine;

/// <summary>
/// The dance wait room; its team button opens the team panel (TeamBtnsView), hidden on show. The
/// team type toggles show the room's type and each team's particle its colour, on show and as the
/// room state arrives.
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

    protected override void PrepareToShow(object uiData)
    {
        m_TeamBtnsView.gameObject.SetActive(false);
        RefreshRoom();
    }

    protected override void OnDoEnable()
    {
        AttachUIMsgProcessor((ushort)ProtoID.CMD_DANCESCENE_WaitRoomStateNtf, protocol => RefreshRoom());
    }

    protected override void OnDoDisable()
    {
        DetachUIMsgProcessor((ushort)ProtoID.CMD_DANCESCENE_WaitRoomStateNtf);
    }

    public void OnClickTeamBtn()
    {
        m_TeamBtnsView.gameObject.SetActive(true);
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
}

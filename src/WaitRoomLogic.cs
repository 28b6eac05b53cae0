/*
 * Rebuilds the whole wait-room picture from each WaitRoomStateNtf. SetState replaces the dancer
 * count, team type and colours, then refills the player map and both teams' member lists from the
 * players. ClearLogicData resets through the same path with an empty notification. A team
 * operation response matters only on failure, when the error's text is shown as a bubble.
 */
using System.Collections.Generic;
using Protocols;
using Protocols.Error;

/// <summary>
/// The state of the dance wait room: its players and, from their teams, the members of each team;
/// its team type and team colours.
/// </summary>
public class WaitRoomLogic : LogicModule
{
    public static WaitRoomLogic waitRoomlogic = new WaitRoomLogic();

    private readonly Dictionary<ulong, WaitRoomPlayer> m_Players = new Dictionary<ulong, WaitRoomPlayer>();

    // Both teams are always present, empty or not.
    public Dictionary<TeamId, List<ulong>> TeamDic { get; } = new Dictionary<TeamId, List<ulong>>
    {
        { TeamId.Team1, new List<ulong>() },
        { TeamId.Team2, new List<ulong>() },
    };

    public int DancerMaxCount { get; private set; }

    public int TeamType { get; private set; }

    // Each team's colour as the room state gives it (0xRRGGBBAA, Team1 first).
    public List<uint> TeamColors { get; private set; } = new List<uint>();

    public WaitRoomPlayer GetPlayerById(ulong roleId)
    {
        WaitRoomPlayer player;
        m_Players.TryGetValue(roleId, out player);
        return player;
    }

    public TeamId GetTeamIdById(ulong roleId)
    {
        WaitRoomPlayer player = GetPlayerById(roleId);
        return player == null ? TeamId.None : player.teamId;
    }

    public override void RegistLogicMsg()
    {
        AttachLogicMsgProcesser((ushort)ProtoID.CMD_DANCESCENE_WaitRoomStateNtf, OnWaitRoomStateNtf);
        AttachLogicMsgProcesser((ushort)ProtoID.CMD_DANCESCENE_TeamOperationRsp, OnTeamOperationRsp);
    }

    public override void ClearLogicData()
    {
        SetState(new WaitRoomStateNtf());
    }

    private void OnWaitRoomStateNtf(Protocol protocol)
    {
        SetState((WaitRoomStateNtf)protocol.GetBody());
    }

    private void SetState(WaitRoomStateNtf ntf)
    {
        DancerMaxCount = ntf.dancerMaxCount;
        TeamType = ntf.teamType;
        // The notification's list object is stored, so TeamColors is replaced whole on every
        // state.
        TeamColors = ntf.teamColors;
        m_Players.Clear();
        // The team lists are cleared in place rather than replaced, so a caller holding a list
        // from TeamDic sees the new members.
        TeamDic[TeamId.Team1].Clear();
        TeamDic[TeamId.Team2].Clear();
        foreach (WaitRoomPlayer player in ntf.players)
        {
            m_Players[player.roleId] = player;
            // A player whose teamId is neither Team1 nor Team2, such as TeamId.None, is in the
            // player map but in no team list. A roleId sent twice keeps the later player in the
            // map but is listed in a team each time.
            if (TeamDic.ContainsKey(player.teamId))
            {
                TeamDic[player.teamId].Add(player.roleId);
            }
        }
    }

    private void OnTeamOperationRsp(Protocol protocol)
    {
        ErrorID error = ((TeamOperationRsp)protocol.GetBody()).errorCode;
        if (error != ErrorID.Success)
        {
            CommonUI.Instance.BubbleTips.Push(SystemTips.GetTipsContent(error.ToString()), false);
        }
    }
}

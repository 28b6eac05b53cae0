/*
 * Handles the team buttons of the wait room for the main player. A click builds a TeamOperationReq
 * carrying the player's role ID, then checks it against WaitRoomLogic's current state: the
 * player's team, team sizes and dancer status. A failed check shows a bubble tip and returns
 * without sending anything. A request that passes hides this panel, is sent through ClientNet, and
 * starts the network wait for the matching response.
 */
using Protocols;
using UnityEngine;
using UnityEngine.UI;

public class TeamBtnsView : MonoBehaviour
{

    /// <summary>
    /// idx 0 leaves the current team, 1 asks to join Team1 and 2 asks to join Team2.
    /// </summary>
    public void OnTeamBtnClick(int idx)
    {
        TeamOperationReq msg = new TeamOperationReq();
        msg.roleId = GamePlayer.MainPlayer.PlayerAttr.AttrData.RoleId;

        switch (idx)
        {
            case 0://Exit Team
                msg.opCode = TeamOpCode.LeaveTeam;
                msg.teamId = TeamId.None;

                // Leaving is refused locally when the player is not in any team.
                if (WaitRoomLogic.waitRoomlogic.GetTeamIdById(GamePlayer.MainPlayer.PlayerAttr.AttrData.RoleId) == TeamId.None)
                {
                    CommonUI.Instance.BubbleTips.Push(SystemTips.GetTipsContent("WaitRoom_NotInTeam"), false);
                    return;
                }
                break;
            case 1:
                msg.opCode = TeamOpCode.JoinTeam1;
                msg.teamId = TeamId.Team1;

                // Joining the team the player is already in is refused before the size check.
                if (WaitRoomLogic.waitRoomlogic.GetTeamIdById(GamePlayer.MainPlayer.PlayerAttr.AttrData.RoleId) == TeamId.Team1)
                {
                    CommonUI.Instance.BubbleTips.Push(SystemTips.GetTipsContent("WaitRoom_HasBeenInTeam"), false);
                    return;
                }

                // Each team may hold at most half of DancerMaxCount, using integer division: with
                // 10 a team of 5 is full, and with 9 a team of 4 is full.
                if (WaitRoomLogic.waitRoomlogic.TeamDic[TeamId.Team1].Count >= WaitRoomLogic.waitRoomlogic.DancerMaxCount / 2)
                {
                    CommonUI.Instance.BubbleTips.Push(SystemTips.GetTipsContent("WaitRoom_TeamIsFull"), false);
                    return;
                }

                // Only players with Dancer status may join, and this check runs last, so the
                // already-in-team and team-full tips are shown first.
                if (!WaitRoomLogic.waitRoomlogic.GetPlayerById(GamePlayer.MainPlayer.PlayerAttr.AttrData.RoleId).IsStatus(EDanceScenePlayerStatus.Dancer))
                {
                    CommonUI.Instance.BubbleTips.Push(SystemTips.GetTipsContent("WaitRoom_YouAreNotDancer"), false);
                    return;
                }
                break;
            case 2:
                msg.opCode = TeamOpCode.JoinTeam2;
                msg.teamId = TeamId.Team2;

                if (WaitRoomLogic.waitRoomlogic.GetTeamIdById(GamePlayer.MainPlayer.PlayerAttr.AttrData.RoleId) == TeamId.Team2)
                {
                    CommonUI.Instance.BubbleTips.Push(SystemTips.GetTipsContent("WaitRoom_HasBeenInTeam"), false);
                    return;
                }

                if (WaitRoomLogic.waitRoomlogic.TeamDic[TeamId.Team2].Count >= WaitRoomLogic.waitRoomlogic.DancerMaxCount / 2)
                {
                    CommonUI.Instance.BubbleTips.Push(SystemTips.GetTipsContent("WaitRoom_TeamIsFull"), false);
                    return;
                }

                if (!WaitRoomLogic.waitRoomlogic.GetPlayerById(GamePlayer.MainPlayer.PlayerAttr.AttrData.RoleId).IsStatus(EDanceScenePlayerStatus.Dancer))
                {
                    CommonUI.Instance.BubbleTips.Push(SystemTips.GetTipsContent("WaitRoom_YouAreNotDancer"), false);
                    return;
                }
                break;
        }

        // The panel closes before sending, and the wait is keyed to the TeamOperationRsp protocol
        // ID.
        gameObject.SetActive(false);
        ClientNet.SendMessage(msg);
        CommonUI.Instance.NetWaitControl.StartWaiting(ProtoID.CMD_DANCESCENE_TeamOperationRsp);
    }

    public void OnClickClose()
    {
        gameObject.SetActive(false);
    }
}

/*
 * Confirmation dialog shown before challenging a guild-war stage. ShowView remembers the stage id
 * and fills in the main player's name and face, the remaining and total challenge counts, and a
 * tip. OnConfirmBtnClick sends the start-challenge request for that stage and blocks input until
 * the reply arrives.
 */
using Protocols;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 挑战确认界面
/// </summary>
public class GBChallengeConfirmView : MonoBehaviour 
{

    [SerializeField]
    FaceItem m_FaceItem;

    [SerializeField]
    Text m_PlayerNameTxt;

    [SerializeField]
    Text m_TimesTxt;

    [SerializeField]
    Text m_TipTxt;

    /// <summary>
    /// Set by ShowView and sent unchanged by OnConfirmBtnClick, so ShowView must run before the
    /// confirm button is used.
    /// </summary>
    int m_StageId;

    public void ShowView(int stageId)
    {
        m_StageId = stageId;

        m_PlayerNameTxt.text = GamePlayer.MainPlayer.PlayerAttr.AttrData.Name;
        m_FaceItem.InitImageItem(GamePlayer.MainPlayer.PlayerAttr.AttrData.RoleId, GamePlayer.MainPlayer.PlayerAttr.AttrData.Sex, GamePlayer.MainPlayer.PlayerAttr.AttrData.Avatar);
        // The tip template receives the remaining times first and the total times second.
        m_TimesTxt.text = SystemTips.GetTipsContent("GuildBattle_ChallengeTimes", new string[] { GuildBattleLogic.Instance.LeftChallengeTimes.ToString(), GuildBattleLogic.Instance.TotalChallengeTimes.ToString() });
        m_TipTxt.text = SystemTips.GetTipsContent("GuildBattle_ChallengeConfirmViewTip");

        SetViewVisible(true);
    }

    public void HideView()
    {
        SetViewVisible(false);
    }

    public void OnConfirmBtnClick()
    {
        DanceGroupWarStartChallengeReq req = new DanceGroupWarStartChallengeReq();
        req.roleId = GamePlayer.MainPlayer.PlayerAttr.AttrData.RoleId;
        req.StageId = m_StageId;

        ClientNet.SendMessage(req);
        CommonUI.Instance.NetWaitControl.StartWaiting(ProtoID.CMD_DANCEGROUP_WarStartChallengeRsp);
    }

    void SetViewVisible(bool flag)
    {
        gameObject.SetActive(flag);
    }

    void OnDisable()
    {
        // Releases the face image whenever the dialog is deactivated, including through HideView.
        m_FaceItem.RelaseImage();
    }
}

/*
 * Fills one guild-war battle record row from a ChallengeRecord: time, attacker name and score,
 * business card, grade, star markers and a side flag. InitItem stores the record and a detail
 * callback and makes the row visible. OnDetailBtnClick later hands that same stored record back to
 * the callback.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using Protocols;

/// <summary>
/// 军团战战报 item
/// </summary>
public class GBBattleRecordItem : MonoBehaviour 
{
    [SerializeField]
    Text m_TimeTxt;

    [SerializeField]
    Text m_PlayerNameTxt;

    [SerializeField]
    Text m_ScoreTxt;

    [SerializeField]
    BusinessCardItem m_CardItem;

    [SerializeField]
    Image m_Flag;

    [SerializeField]
    ScoreLevel m_ScoreLevel;

    [SerializeField]
    GameObject[] m_NoteArr;

    [SerializeField]
    Sprite[] m_FlagSpriteArr;

    /// <summary>
    /// Record from the last InitItem call; passed back unchanged on a detail click.
    /// </summary>
    ChallengeRecord m_Record;

    /// <summary>
    /// Supplied by the list owner; may be null, in which case the detail button does nothing.
    /// </summary>
    Action<ChallengeRecord> m_OnDetailAction;

    public void InitItem(ChallengeRecord record, Action<ChallengeRecord> onDetailAction)
    {
        m_Record = record;
        m_OnDetailAction = onDetailAction;

        // Only the clock time is shown, in 24-hour format, for example 21:05:09; the date is
        // dropped.
        m_TimeTxt.text = record.challengeTime.ToString("HH:mm:ss");
        m_PlayerNameTxt.text = record.attacker.playerInfo.name;
        m_ScoreTxt.text = record.attacker.mark.ToString();
        m_CardItem.RefreshUI(new BusinessCardInfo()
                                 {
                                     RoleId = record.attacker.playerInfo.id,
                                     IsVIP = record.attacker.playerInfo.isVIP,
                                     Level = record.attacker.playerInfo.level,
                                     RoleName = record.attacker.playerInfo.name,
                                     Sex = record.attacker.playerInfo.sex,
                                     VIPLevel = record.attacker.playerInfo.vipLevel
                                 });
        m_ScoreLevel.RefreshUI(record.attacker.grade);
        // Turns on the first `stars` markers and hides the rest: with 2 stars and 3 markers,
        // indices 0 and 1 are shown. Any star count at or above the array length shows all of
        // them.
        for (int i = 0; i < m_NoteArr.Length; i++)
        {
            m_NoteArr[i].SetActive(i < record.attacker.stars);
        }

        // Picks index 1 when the attacker is in the main player's dance group and index 0
        // otherwise, so the array needs at least two sprites.
        m_Flag.sprite = record.attacker.groupId != GamePlayer.MainPlayer.PlayerAttr.AttrData.DanceGroupId ? m_FlagSpriteArr[0] : m_FlagSpriteArr[1];

        SetViewVisible(true);
    }

    /// <summary>
    /// 战报详情按钮点击
    /// </summary>
    public void OnDetailBtnClick()
    {
        if (m_OnDetailAction != null)
        {
            m_OnDetailAction.Invoke(m_Record);
        }
    }

    public void SetViewVisible(bool flag)
    {
        gameObject.SetActive(flag);
    }
}

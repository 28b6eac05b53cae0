/*
 * Shows a stage's dialogue lines one at a time, switching between a player panel and a boss panel,
 * each with its model. The last line ends on a quest or fight button, depending on the stage type.
 * ShowView loads the lines and starts at the first one, or at the last if the stage was already
 * triggered. The next, skip and fight buttons move the index or send the enter request, and
 * disabling the object resets the index, stage id and panels.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using StaticData;

public class DramaDialogureView : MonoBehaviour
{
    [SerializeField] private GameObject GOPlayerDialogure;
    [SerializeField] private Text m_TxtNamePlayer;
    [SerializeField] private Text m_TxtContentPlayer;
    [SerializeField] private GameObject m_BtnSkipPlayer;
    [SerializeField] private GameObject m_BtnQuestPlayer;
    [SerializeField] private GameObject m_BtnNextPlayer;
    [SerializeField] private GameObject m_BtnFightPlayer;

    [SerializeField] private GameObject GOBossDialogure;
    [SerializeField] private Text m_TxtNameBoss;
    [SerializeField] private Text m_TxtContentBoss;
    [SerializeField] private GameObject m_BtnSkipBoss;
    [SerializeField] private GameObject m_BtnQuestBoss;
    [SerializeField] private GameObject m_BtnNextBoss;
    [SerializeField] private GameObject m_BtnFightBoss;

    [SerializeField] private DramaModelView m_OwnModel;
    [SerializeField] private DramaModelView m_BossModel;

    private int mStageId;
    private EDramaStageType mStageType;
    private int mDialogueIndex;
    private bool mHasTriggered;
    /// <summary>
    /// Kept between shows, because OnDisable does not clear it.
    /// </summary>
    private List<DramaDialoguesConf> mDialogueList = new List<DramaDialoguesConf>();
    private string mPlayerName = string.Empty;

    public void ShowView(int stageId, bool hasTrigger, EDramaStageType stageType)
    {
        var dialogueList = DramaLogic.Instance.GetDialogueByStageId(stageId);
        // With no lines, the view is not shown and keeps its previous state.
        if (dialogueList.Count <= 0)
        {
            return;
        }
        mDialogueList = dialogueList;
        mStageId = stageId;
        mHasTriggered = hasTrigger;
        mStageType = stageType;
        if (GamePlayer.MainPlayer != null && GamePlayer.MainPlayer.PlayerAttr != null)
        {
            mPlayerName = GamePlayer.MainPlayer.PlayerAttr.AttrData.Name;
        }
        mDialogueIndex = 0;

        if (mHasTriggered)
        {
            // An already triggered stage goes straight to the final line and its action button.
            mDialogueIndex = mDialogueList.Count - 1;
        }
        ShowDialogue(mDialogueIndex);
        gameObject.SetActive(true);
    }

    private void ShowDialogue(int dialogueIndex)
    {
        // Indexes past the end do nothing.
        if (dialogueIndex >= mDialogueList.Count)
        {
            return;
        }
        var entry = mDialogueList[dialogueIndex];
        bool isLast = dialogueIndex == mDialogueList.Count - 1;
        // NPCID 0 marks a player line; any other value is read as a boss id.
        bool isOwner = entry.NPCID == 0;
        GOPlayerDialogure.SetActive(isOwner);
        GOBossDialogure.SetActive(!isOwner);
        if (isOwner)
        {
            m_TxtNamePlayer.text = mPlayerName;
            m_TxtContentPlayer.text = entry.NpcDialogue;
            // Skip and next show on every line but the last. The last line shows the quest button
            // for Quest stages, the fight button for Dance stages, and neither for other types.
            m_BtnSkipPlayer.SetActive(!isLast);
            m_BtnNextPlayer.SetActive(!isLast);
            m_BtnQuestPlayer.SetActive(isLast && (mStageType == EDramaStageType.Quest));
            m_BtnFightPlayer.SetActive(isLast && (mStageType == EDramaStageType.Dance));

            Protocols.ESex sex = GamePlayer.MainPlayer.PlayerAttr.AttrData.Sex;
            // The player model takes the main player's sex and the clothing DramaLogic gives for
            // this stage.
            var attrData = DramaLogic.Instance.GetPlayerClothDataByStageId(entry.StageId, sex);
            m_OwnModel.ShowModels(entry.NPCID, entry.AnimationName, sex, attrData);
        }
        else
        {
            string bossName = string.Empty;
            // Without a boss config, the name stays empty and the attributes keep their defaults.
            var bossConf = DramaLogic.Instance.GetDramaBossConfByBossId(entry.NPCID);
            PlayerAttrData bossAttrData = new PlayerAttrData();
            if(bossConf != null)
            {
                bossName = bossConf.BossName;
                bossAttrData.Merge(bossConf.BossAttr);
                bossAttrData.Name = bossConf.BossName;
            }
            m_TxtNameBoss.text = bossName;
            m_TxtContentBoss.text = entry.NpcDialogue;
            m_BtnSkipBoss.SetActive(!isLast);
            m_BtnNextBoss.SetActive(!isLast);
            m_BtnQuestBoss.SetActive(isLast && (mStageType == EDramaStageType.Quest));
            m_BtnFightBoss.SetActive(isLast && (mStageType == EDramaStageType.Dance));

            // Without a boss entry the model takes the default attributes' sex.
            m_BossModel.ShowModels(entry.NPCID, entry.AnimationName, bossConf != null ? (Protocols.ESex)bossConf.Sex : bossAttrData.Sex, bossAttrData);
        }
    }

    #region UI Event

    public void OnClickSkip()
    {
        mDialogueIndex = mDialogueList.Count - 1;
        ShowDialogue(mDialogueIndex);
    }
    public void OnClickFight()
    {
        // The enter request goes first; closing then deactivates the object, which runs
        // OnDisable's reset.
        DramaLogic.Instance.EnterStageReq(mStageId);
        OnClickClose();
    }
    public void OnClickNext()
    {
        mDialogueIndex++;
        ShowDialogue(mDialogueIndex);
    }

    public void OnClickClose()
    {
        gameObject.SetActive(false);
    }
    #endregion

    private void OnDisable()
    {
        GOPlayerDialogure.SetActive(false);
        GOBossDialogure.SetActive(false);
        mPlayerName = string.Empty;
        mStageId = 0;
        mDialogueIndex = 0;
    }

    private void OnDestroy()
    {
        // Only the player model is removed here.
        m_OwnModel.RemoveModels();
    }
}

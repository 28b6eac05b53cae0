/*
 * Keeps the player's story quests. A quest-list reply replaces the whole list. Update notices
 * replace or add quests one id at a time. The counts and filters scan the list again on every
 * call, so they always match the last message.
 */
using System.Collections.Generic;
using Protocols;
using StaticData;

/// <summary>
/// The player's story quests, from the login reply and update notices.
/// </summary>
public class DramaQuestLogic : LogicModule
{
    private static DramaQuestLogic s_Instance = null;
    public static DramaQuestLogic Instance
    {
        get
        {
            if (s_Instance == null)
            {
                s_Instance = new DramaQuestLogic();
            }
            return s_Instance;
        }
    }

    private List<DramaQuestEntry> m_QuestEntryList = new List<DramaQuestEntry>();
    private readonly List<DramaQuestInfo> m_QuestList = new List<DramaQuestInfo>();

    public void InitDramaQuestStaticData()
    {
        // Copies the static quest entries into a new list, replacing the old one.
        m_QuestEntryList = new List<DramaQuestEntry>(StaticDataVisitor.Instance.GetDataEnumerator<DramaQuestEntry>());
    }

    /// <summary>
    /// Quests completed and not yet rewarded.
    /// </summary>
    public int FinishedQuestTotalCount
    {
        // Counted again on every read by filtering the whole list.
        get { return m_QuestList.FindAll(q => q.flag == EQuestFlag.Completed).Count; }
    }

    public List<DramaQuestInfo> GetDramaQuestByType(EDramaQuestCatalog catalog)
    {
        return m_QuestList.FindAll(q => q.catalog == catalog);
    }

    public int GetRewardedQuestCount(EDramaQuestCatalog catalog)
    {
        return m_QuestList.FindAll(q => q.catalog == catalog && q.flag == EQuestFlag.Rewarded).Count;
    }

    public override void RegistLogicMsg()
    {
        AttachLogicMsgProcesser((ushort)ProtoID.CMD_DRAMA_QUEST_LIST_RSP, OnQuestListRsp);
        AttachLogicMsgProcesser((ushort)ProtoID.CMD_DRAMA_QUEST_UPDATE_NTF, OnQuestUpdateNtf);
    }

    private void OnQuestListRsp(Protocol netMsg)
    {
        // A list reply replaces every quest held, including ones added by earlier updates.
        m_QuestList.Clear();
        m_QuestList.AddRange((netMsg.GetBody() as DramaQuestListRsp).quests);
    }

    private void OnQuestUpdateNtf(Protocol netMsg)
    {
        foreach (DramaQuestInfo quest in (netMsg.GetBody() as DramaQuestUpdateNtf).quests)
        {
            // Any quest with the same id is removed before the new one is appended, so ids stay
            // unique and each updated quest moves to the end of the list.
            m_QuestList.RemoveAll(q => q.questId == quest.questId);
            m_QuestList.Add(quest);
        }
    }
}

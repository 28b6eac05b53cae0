/*
 * Keeps the latest quest list from the server, keyed by template id, and rebuilds guide quest data
 * after each list arrives. The map is empty before the first CMD_QUEST_LIST_NTF and after
 * ClearLogicData.
 */
using System.Collections.Generic;
using Protocols;

/// <summary>
/// The player's quests by template id, as the quest list gives them; the guides are made from them.
/// </summary>
public class QuestLogic : LogicModule
{
    private static QuestLogic s_Instance = null;
    public static QuestLogic Instance
    {
        get
        {
            if (s_Instance == null)
            {
                s_Instance = new QuestLogic();
            }
            return s_Instance;
        }
    }

    private readonly Dictionary<int, QuestInfoBody> m_Quests = new Dictionary<int, QuestInfoBody>();

    /// <summary>
    /// Returns null for an unknown template id, because TryGetValue sets the out value to its
    /// default.
    /// </summary>
    public QuestInfoBody GetQuestInfoBodyByTemplateId(int templateId)
    {
        QuestInfoBody quest;
        m_Quests.TryGetValue(templateId, out quest);
        return quest;
    }

    public override void RegistLogicMsg()
    {
        AttachLogicMsgProcesser((ushort)ProtoID.CMD_QUEST_LIST_NTF, OnQuestListNtf);
    }

    public override void ClearLogicData()
    {
        m_Quests.Clear();
    }

    private void OnQuestListNtf(Protocol protocol)
    {
        // Clearing first makes each notice a full replacement; a repeated TemplateId keeps the
        // last quest, and guides are rebuilt only after the map is complete.
        m_Quests.Clear();
        foreach (QuestInfoBody quest in ((QuestListNtf)protocol.GetBody()).quests)
        {
            m_Quests[quest.TemplateId] = quest;
        }
        GuideData.Instance.InitQuestProcs();
    }
}

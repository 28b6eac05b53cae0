using System.Collections.Generic;
using Protocols;

/// <summary>
/// The player's quests by template id, as the quest list gives them.
/// </summary>
public class QuestLogic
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

    public QuestInfoBody GetQuestInfoBodyByTemplateId(int templateId)
    {
        QuestInfoBody quest;
        m_Quests.TryGetValue(templateId, out quest);
        return quest;
    }
}

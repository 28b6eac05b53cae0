using System.Collections.Generic;
using StaticData;

public class DramaQuestLogic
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

    public void InitDramaQuestStaticData()
    {
        m_QuestEntryList = new List<DramaQuestEntry>(StaticDataVisitor.Instance.GetDataEnumerator<DramaQuestEntry>());
    }
}

using System;
using System.Collections.Generic;
using Protocols;

/// <summary>
/// Novice-guide state: one guide process for each guided quest the player holds. Windows trigger
/// steps and register the responses that the processes run.
/// </summary>
public class GuideData
{
    private static GuideData s_Instance = null;
    public static GuideData Instance
    {
        get
        {
            if (s_Instance == null)
            {
                s_Instance = new GuideData();
            }
            return s_Instance;
        }
    }

    // The guided quests by template id, with the process each one gets.
    private static readonly Dictionary<int, Func<QuestInfoBody, GuideProcBase>> s_GuidedQuests = new Dictionary<int, Func<QuestInfoBody, GuideProcBase>>
    {
        { 201, info => new GuideProc_SetRoom(info) },
        { 202, info => new GuideProc_ShoppingMall(info) },
        { 203, info => new GuideProc_SignIn(info) },
    };

    private readonly List<GuideProcBase> m_Procs = new List<GuideProcBase>();
    private readonly Dictionary<EGuideStep, Action> m_Responses = new Dictionary<EGuideStep, Action>();

    public EGuideStep CurrentStep { get; private set; }

    // The process whose step responded last; a window's response shows its TaskDesc.
    public GuideProcBase CurrentProc { get; private set; }

    /// <summary>
    /// Makes the processes afresh from the quests that QuestLogic holds.
    /// </summary>
    public void InitQuestProcs()
    {
        m_Procs.Clear();
        foreach (KeyValuePair<int, Func<QuestInfoBody, GuideProcBase>> pair in s_GuidedQuests)
        {
            QuestInfoBody info = QuestLogic.Instance.GetQuestInfoBodyByTemplateId(pair.Key);
            if (info != null)
            {
                m_Procs.Add(pair.Value(info));
            }
        }
    }

    /// <summary>
    /// A window registers each time it is enabled, so a step keeps only the latest response.
    /// </summary>
    public void RegisterResponse(EGuideStep step, Action response)
    {
        m_Responses[step] = response;
    }

    public void Trigger(EGuideStep step)
    {
        foreach (GuideProcBase proc in m_Procs)
        {
            if (proc.IsValid(step))
            {
                proc.Trigger(step);
            }
        }
    }

    public void DoResponse(EGuideStep step, GuideProcBase proc)
    {
        CurrentStep = step;
        CurrentProc = proc;
        Action response;
        if (m_Responses.TryGetValue(step, out response))
        {
            response();
        }
    }

    public void ClearData()
    {
        m_Procs.Clear();
        m_Responses.Clear();
        CurrentStep = EGuideStep.None;
        CurrentProc = null;
    }
}

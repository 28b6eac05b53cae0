using Protocols;

/// <summary>
/// The guide of one quest. GuideData passes it the steps that IsValid claims; Trigger decides
/// which of them run the responses registered for the step.
/// </summary>
public abstract class GuideProcBase
{
    public QuestInfoBody QuestInfo { get; set; }

    public EGuideStep NextStep { get; set; }

    public bool QuestIsCompleted
    {
        get { return QuestInfo.Status >= (int)QuestStatus.QUEST_STATUS_COMPLETE; }
    }

    public abstract string TaskDesc { get; }

    public abstract bool IsValid(EGuideStep step);

    public abstract void Trigger(EGuideStep step);

    protected void DoResponse(EGuideStep step)
    {
        GuideData.Instance.DoResponse(step);
    }
}

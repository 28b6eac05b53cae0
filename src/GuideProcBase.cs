using System;
using System.Collections.Generic;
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

    /// <summary>
    /// The steps in the order they run: the task menu's click, the process's own steps (those
    /// after the task-menu range), then the task menu's completion steps.
    /// </summary>
    private List<EGuideStep> Steps
    {
        get
        {
            List<EGuideStep> steps = new List<EGuideStep> { EGuideStep.Quest_ClickTaskMenu };
            foreach (EGuideStep step in Enum.GetValues(typeof(EGuideStep)))
            {
                if (step > EGuideStep.Quest_CompleteTask && IsValid(step))
                {
                    steps.Add(step);
                }
            }
            steps.Add(EGuideStep.Quest_CompleteTaskMenu);
            steps.Add(EGuideStep.Quest_CompleteTask);
            return steps;
        }
    }

    /// <summary>
    /// Responding to NextStep moves the process on to the step after it; after the last, to none.
    /// </summary>
    protected void DoResponse(EGuideStep step)
    {
        if (step == NextStep)
        {
            List<EGuideStep> steps = Steps;
            int next = steps.IndexOf(step) + 1;
            NextStep = next < steps.Count ? steps[next] : EGuideStep.None;
        }
        GuideData.Instance.DoResponse(step, this);
    }
}

/*
 * Guide process for the room-setting quest, built on GuideProcBase. It starts by expecting
 * Quest_ClickTaskMenu and accepts the SetWaitRoom step range plus the shared quest step range.
 * Trigger decides which steps reach DoResponse.
 */
using Protocols;

/// <summary>
/// 进行房间设置流程
/// 
/// 选中曲目 —— 开始演出
/// </summary>
public class GuideProc_SetRoom : GuideProcBase
{
    public GuideProc_SetRoom(QuestInfoBody info)
    {
        QuestInfo = info;
        // A new process always expects the task menu click first.
        NextStep = EGuideStep.Quest_ClickTaskMenu;
    }


    public override bool IsValid(EGuideStep step)
    {
        // && binds tighter than ||, so this checks two separate inclusive ranges and relies on the
        // order of EGuideStep values.
        if (step >= EGuideStep.SetWaitRoom_ClickSelect && step <= EGuideStep.SetWaitRoom_EndClick
            || step >= EGuideStep.Quest_TaskTitle && step <= EGuideStep.Quest_CompleteTask)
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// The listed task-guide steps respond only when they equal NextStep, which keeps them in
    /// sequence. Every other step responds only while the quest is not yet completed.
    /// </summary>
    public override void Trigger(EGuideStep step)
    {
        // 任务指引 监听
        if (step == EGuideStep.Quest_ClickTaskMenu
            || step == EGuideStep.SetWaitRoom_ClickSelect
            || step == EGuideStep.SetWaitRoom_ClickStart
            || step == EGuideStep.Quest_CompleteTaskMenu
            || step == EGuideStep.Quest_TaskTitle
            || step == EGuideStep.Quest_CompleteTask)
        {
            // 任务指引 事件统一处理
            if (step == NextStep)
            {
                DoResponse(step);
            }
        }
        else
        {
            // 任务未完成才触发
            if (QuestIsCompleted == false)
            {
                DoResponse(step);
            }
        }
    }

    public override string TaskDesc
    {
        get
        {
            return SystemTips.GetTipsContent("Guide_ToTryToSettingRoomSelf");
        }
    }
}

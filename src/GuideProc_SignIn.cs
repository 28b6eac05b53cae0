/*
 * Guide process for the sign-in quest, built on GuideProcBase. It starts by expecting
 * Quest_ClickTaskMenu and accepts the SignIn step range plus the shared quest step range.
 */
using Protocols;

/// <summary>
/// 进行签到流程
/// </summary>
public class GuideProc_SignIn : GuideProcBase
{
    public GuideProc_SignIn(QuestInfoBody info)
    {
        QuestInfo = info;
        NextStep = EGuideStep.Quest_ClickTaskMenu;
    }


    public override bool IsValid(EGuideStep step)
    {
        // Two inclusive ranges joined by ||; the check relies on the order of EGuideStep values.
        if (step >= EGuideStep.SignIn_ClickSignInIcon && step <= EGuideStep.SignIn_EncourageTip
            || step >= EGuideStep.Quest_TaskTitle && step <= EGuideStep.Quest_CompleteTask)
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// Three classes of step: sequenced steps respond only when they equal NextStep.
    /// SignIn_SignInClose and SignIn_ConfirmBuff always respond, whatever the quest state. All
    /// remaining steps respond only while the quest is not yet completed.
    /// </summary>
    public override void Trigger(EGuideStep step)
    {
        // 任务指引 监听
        if (step == EGuideStep.Quest_ClickTaskMenu
            || step == EGuideStep.SignIn_ClickSignInIcon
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
        else if(step == EGuideStep.SignIn_SignInClose || step==EGuideStep.SignIn_ConfirmBuff)
        {
            DoResponse(step);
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
            return SystemTips.GetTipsContent("Guide_ToSignIt");
        }
    }
}

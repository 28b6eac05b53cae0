/*
 * Guide process for the shopping quest, built on GuideProcBase. It starts by expecting
 * Quest_ClickTaskMenu and accepts the Mall step range plus the shared quest step range. Trigger
 * decides which steps reach DoResponse.
 */
using Protocols;

/// <summary>
/// 进行购物流程
/// 
/// 开始 --- 初次进入商城默认选择舞团道具 --- 确认购买 --- 关闭商城 --- 结束引导
/// </summary>
public class GuideProc_ShoppingMall : GuideProcBase
{
    public GuideProc_ShoppingMall(QuestInfoBody info)
    {
        QuestInfo = info;
        NextStep = EGuideStep.Quest_ClickTaskMenu;
    }


    public override bool IsValid(EGuideStep step)
    {
        // Two inclusive ranges joined by ||; the check relies on the order of EGuideStep values.
        if (step >= EGuideStep.Mall_ClickMall && step <= EGuideStep.Mall_EndGuide
            || step >= EGuideStep.Quest_TaskTitle && step <= EGuideStep.Quest_CompleteTask)
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// Mall_ClickMall is sequenced through NextStep like the quest steps. The other Mall steps
    /// respond only while the quest is not yet completed.
    /// </summary>
    public override void Trigger(EGuideStep step)
    {
        // 任务指引 监听
        if (step == EGuideStep.Quest_ClickTaskMenu
            || step == EGuideStep.Mall_ClickMall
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
            return SystemTips.GetTipsContent("Guide_ToGoShopping");
        }
    }
}

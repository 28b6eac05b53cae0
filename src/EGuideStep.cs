/// <summary>
/// Guide steps. Each process claims its steps as a range in this order, so every range stays
/// contiguous; the task-menu steps lie inside Quest_TaskTitle..Quest_CompleteTask.
/// </summary>
public enum EGuideStep
{
    None,
    MatchTeach_SelectTeachTab,
    MatchTeach_ClickTeachBtn,
    Quest_TaskTitle,
    Quest_ClickTaskMenu,
    Quest_CompleteTaskMenu,
    Quest_CompleteTask,
    SetWaitRoom_ClickSelect,
    SetWaitRoom_ClickStart,
    SetWaitRoom_EndClick,
    Mall_ClickMall,
    Mall_EndGuide,
    SignIn_ClickSignInIcon,
    SignIn_SignInClose,
    SignIn_ConfirmBuff,
    SignIn_EncourageTip,
}

/*
 * Tests the new-player guide in three ways: a scripted login that leads through the task menu and
 * the wait room, the step ranges and responses of individual guide processes, and how the guide
 * bubble sizes itself and stays inside the screen markers. Guide state lives in the GuideData
 * singleton, so the first two tests clear it before they finish.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using Protocols;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[Collection("ClientNet")]
public class GuideTests
{
    /// <summary>
    /// The m_Text child exists as soon as the component is added, and its font size drives the
    /// bubble size that the tests measure.
    /// </summary>
    private static GuideText NewGuideText(int fontSize)
    {
        GuideText guide = new GameObject("Guide", typeof(RectTransform)).AddComponent<GuideText>();
        guide.transform.Find("m_Text").GetComponent<Text>().fontSize = fontSize;
        return guide;
    }

    [Fact]
    public void LoginScriptQuestsGuideTheTaskMenuThenTheWaitRoomStepByStep()
    {
        using (new GameHarness())
        {
            // guide.json scripts the server, and dispatching until the quest list arrives gives
            // the guide its quests before login.
            ScriptServer.Connect("guide.json");
            ScriptServer.DispatchUntil((ushort)ProtoID.CMD_QUEST_LIST_NTF);
            LogIn(null, "Sex", "2");
            Assert.True(EngineLoop.RunUntil(() => UIManager.uimanager.IsUIShowing(EWndID.UI_World)));
            CommonGuideControl guide = CommonUI.Instance.CommonGuide;
            // The guide attaches to whichever window shows the current step, starting with the
            // world window.
            Assert.Equal(UIManager.uimanager.GetUIWnd(EWndID.UI_World).transform, guide.transform.parent);
            Assert.Equal("Sign in today", TextOf(guide, "m_GuideText/m_Text"));
            Assert.Equal(200, guide.GetComponentInChildren<GuideText>().Size.x);
            Assert.Equal(EGuideStep.SignIn_ClickSignInIcon, GuideData.Instance.CurrentProc.NextStep);

            // Showing the wait room moves the guide into it, with the room setup text.
            UIManager.ShowUISync(EWndID.UI_WaitRoom);
            UI_WaitRoom room = (UI_WaitRoom)UIManager.uimanager.GetUIWnd(EWndID.UI_WaitRoom);
            Assert.Equal(room.transform, guide.transform.parent);
            Assert.Equal("Try setting up a room yourself", TextOf(guide, "m_GuideText/m_Text"));
            Button start = Part<Button>(room, "m_StartBtn");
            start.transform.position = new Vector3(40, 30, 0);
            // Pressing select points the guide at the start button, wherever that button has been
            // placed.
            Part<Button>(room, "m_SelectBtn").onClick.Invoke();
            Assert.Equal(start.transform.position, guide.transform.position);
            // Start ends this part: the guide hides and waits for the task menu step.
            start.onClick.Invoke();
            Assert.False(guide.gameObject.activeSelf);
            Assert.Equal(EGuideStep.Quest_CompleteTaskMenu, GuideData.Instance.CurrentProc.NextStep);
            ScriptServer.Disconnect();
            GuideData.Instance.ClearData();
            LogicManager.logicmanager.OnPlayerLogout();
        }
    }

    [Theory]
    [InlineData(typeof(GuideProc_SetRoom), EGuideStep.MatchTeach_ClickTeachBtn, EGuideStep.SetWaitRoom_EndClick, EGuideStep.SetWaitRoom_ClickStart)]
    [InlineData(typeof(GuideProc_ShoppingMall), EGuideStep.SetWaitRoom_EndClick, EGuideStep.Mall_EndGuide, EGuideStep.Mall_ClickMall)]
    [InlineData(typeof(GuideProc_SignIn), EGuideStep.Mall_EndGuide, EGuideStep.SignIn_EncourageTip, EGuideStep.SignIn_ClickSignInIcon)]
    public void ProcessClaimsItsRangesAndRespondsInOrder(Type type, EGuideStep before, EGuideStep last, EGuideStep listener)
    {
        QuestInfoBody quest = new QuestInfoBody();
        GuideProcBase proc = (GuideProcBase)Activator.CreateInstance(type, quest);
        // Each process claims the quest steps from Quest_TaskTitle to Quest_CompleteTask, plus its
        // own range from just above before up to last; the steps just outside both ranges are
        // refused.
        Assert.False(proc.IsValid(before) || proc.IsValid(last + 1) || proc.IsValid(EGuideStep.Quest_TaskTitle - 1));
        Assert.True(proc.IsValid(EGuideStep.Quest_TaskTitle) && proc.IsValid(EGuideStep.Quest_CompleteTask) && proc.IsValid(before + 1) && proc.IsValid(last));

        List<EGuideStep> ran = new List<EGuideStep>();
        foreach (EGuideStep step in Enum.GetValues(typeof(EGuideStep)))
            GuideData.Instance.RegisterResponse(step, () => ran.Add(GuideData.Instance.CurrentStep));
        proc.Trigger(EGuideStep.Quest_TaskTitle);
        proc.Trigger(listener);
        proc.Trigger(EGuideStep.Quest_ClickTaskMenu);
        // Setting NextStep to listener is what lets its second trigger be answered. In turn, the
        // responses record Quest_ClickTaskMenu, the listener step and last, and the sign-in
        // process also answers SignIn_SignInClose, which lies in its range.
        proc.NextStep = listener;
        proc.Trigger(listener);
        proc.Trigger(last);
        // Marks the quest complete between the two triggers of last.
        quest.Status = (int)QuestStatus.QUEST_STATUS_COMPLETE;
        proc.Trigger(last);
        proc.Trigger(EGuideStep.SignIn_SignInClose);
        GuideData.Instance.ClearData();

        List<EGuideStep> expected = new List<EGuideStep> { EGuideStep.Quest_ClickTaskMenu, listener, last };
        if (type == typeof(GuideProc_SignIn))
            expected.Add(EGuideStep.SignIn_SignInClose);
        Assert.Equal(expected, ran);
    }

    [Fact]
    public void WideBubbleKeepsHalfItsWidthInsideTheScreenMarkers()
    {
        GameMain main = new GameObject("GameMain").AddComponent<GameMain>();
        // GuideText reads the screen markers through GameMain's private static s_MainGame, which
        // is set here and reset to null in finally.
        FieldInfo mainGame = typeof(GameMain).GetField("s_MainGame", BindingFlags.Static | BindingFlags.NonPublic);
        mainGame.SetValue(null, main);
        GuideText guide = NewGuideText(25);
        try
        {
            guide.SetText(new string('x', 15));
            // Fifteen characters at font size 25 give a bubble 240 wide and 70 high.
            Assert.Equal(new Vector2(240, 70), guide.Size);

            main.m_TLRecttPoint.position = new Vector3(-100, 300, 0);
            main.m_BRRecttPoint.position = new Vector3(500, -300, 0);
            // The bubble sits at x 0 and is 240 wide, so its left half reaches -120, past the left
            // marker at -100; the background therefore moves right by 20.
            guide.AdjustPosition();
            Assert.Equal(new Vector3(20, 0, 0), guide.transform.Find("m_Bg").GetComponent<RectTransform>().anchoredPosition3D);

            main.m_TLRecttPoint.position = new Vector3(-500, 300, 0);
            main.m_BRRecttPoint.position = new Vector3(100, -300, 0);
            // The mirrored case: the right half reaches 120, past the marker at 100, so the
            // background moves left by 20.
            guide.AdjustPosition();
            Assert.Equal(new Vector3(-20, 0, 0), guide.transform.Find("m_Bg").GetComponent<RectTransform>().anchoredPosition3D);
        }
        finally
        {
            mainGame.SetValue(null, null);
            UnityEngine.Object.Destroy(main.gameObject);
            UnityEngine.Object.Destroy(guide.gameObject);
        }
    }
}

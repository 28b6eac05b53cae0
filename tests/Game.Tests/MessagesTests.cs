/*
 * Tests the shared message widgets reached through CommonUI.Instance: the inbox box with its
 * button icon, the stacked Tieshi tips, the floating bubbles and the announcement banner. Each
 * test pushes messages or dispatches announcement notifications, then advances the engine with
 * EngineLoop frames. Frame counts are written as seconds times 30. Tieshi tips are paced by
 * wall-clock time, so RunRealUntil pairs each frame with a real sleep. The widgets and
 * GlobalDefine.s_CurPlayerLocation are shared by every test, so tests that change the location
 * restore it in finally and run enough frames for their widgets to empty.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using Protocols;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MessagesTests
{
    // Tips come at most one per m_Interval of wall-clock time, so the frames here also take real time.
    static bool RunRealUntil(Func<bool> done, float seconds, Action eachFrame = null)
    {
        // The stopwatch bounds the loop by real time, so it gives up after the given seconds even
        // when frames are cheap.
        Stopwatch watch = Stopwatch.StartNew();
        // The condition is checked before every frame, so no frame runs when it already holds.
        while (!done() && watch.Elapsed.TotalSeconds < seconds)
        {
            EngineLoop.RunFrame();
            eachFrame?.Invoke();
            // The 33 ms sleep makes each engine frame last about one real frame at 30 a second, so
            // the tip interval can pass.
            Thread.Sleep(33);
        }
        // The condition is checked once more, so the result is right even when the deadline rather
        // than the condition ended the loop.
        return done();
    }

    static Text[] ShownTexts(Component control)
    {
        // Texts with empty content are skipped, so pooled rows with no message do not count as
        // shown.
        return control.GetComponentsInChildren<Text>().Where(t => t.text.Length > 0).ToArray();
    }

    static string Stack(Component control)
    {
        // Each entry is a text and the local y of its row, which is the text's parent, sorted so
        // the order of children does not matter. Three stacked tips give "tip0 90, tip1 45, tip2
        // 0".
        return string.Join(", ", ShownTexts(control).Select(t => t.text + " " + t.transform.parent.localPosition.y).OrderBy(s => s));
    }

    [Fact]
    public void InboxShowsSevenNewestRunsTheRowAction_ClearRunsIgnoreActions_DropsDanceGroupJoins()
    {
        using (TempAppDir dir = new TempAppDir())
        {
            // The tip file is written and loaded inside the using block so the temporary app dir
            // still exists while LoadSysTip reads it. Its format is filled with names further
            // down.
            File.WriteAllText(dir.PathOf("systemtip.txt"), "DG_SomeoneApplyJoin={0} asks to join\n");
            SystemTipsMgr.LoadSysTip();
        }
        MsgBoxControl box = CommonUI.Instance.MsgBox;
        Image icon = CommonUI.Instance.MsgBoxBtn.transform.Find("m_Image").GetComponent<Image>();
        bool looked = false, ignored = false;
        // Seven Friend notifications and then one ad make eight messages. The list view shows only
        // seven rows, and the newest one, the ad, is at the top.
        for (int i = 0; i < 7; i++)
            box.Push(new MsgBoxItemModel { IconType = EMsgBoxItemIconType.Friend, MsgType = EMsgBoxItemMsgType.Notification, MsgText = "m" + i, OnIgnoreAction = () => ignored = true });
        box.Push(new MsgBoxItemModel { IconType = EMsgBoxItemIconType.Mall, MsgType = EMsgBoxItemMsgType.Ads, MsgText = "ad", OnCheckAction = () => looked = true });
        // The inbox button takes its icon from the newest message, so it shows the mall icon for
        // the ad and pulses.
        Assert.Equal("icon_mall", icon.sprite.name);
        Assert.True(icon.GetComponent<TweenScale>().enabled);

        box.ShowUI(null, null, true);
        Transform grid = box.transform.Find("m_MsgBoxView/m_PageScrollGrid");
        Assert.Equal(7, grid.GetComponentsInChildren<MsgBoxViewItem>().Length);
        Transform row0 = grid.Find("MsgBoxViewItem0");
        Assert.Equal("ad", row0.Find("m_MsgText").GetComponent<Text>().text);
        Assert.Equal(SystemTips.GetTipsContent("Message_DeleteMessage"), row0.Find("m_BtnText").GetComponent<Text>().text);
        // Clicking the ad row runs its check action, closes the view and removes the ad. This
        // leaves seven messages, and the icon falls back to the newest Friend notification.
        ExampleHost.Click(row0.Find("m_ActionButton").gameObject);
        Assert.True(looked);
        Assert.False(box.transform.Find("m_MsgBoxView").gameObject.activeSelf);
        Assert.Equal(7, box.GetMsgList().Count);
        Assert.Equal("icon_haoyou", icon.sprite.name);

        box.Push(new MsgBoxItemModel { IconType = EMsgBoxItemIconType.DanceGroup, MsgText = SystemTips.GetTipsContent("DG_SomeoneApplyJoin", "Ann") });
        box.Push(new MsgBoxItemModel { IconType = EMsgBoxItemIconType.DanceGroup, MsgText = SystemTips.GetTipsContent("DG_SomeoneApplyJoin", "Bob") });
        // Only the request that names Ann is removed. The list is newest first, so Bob's request
        // comes before m6.
        box.RemoveAllDGJoinMsg(new List<JoinDanceGroupApplicantBody> { new JoinDanceGroupApplicantBody { name = "Ann" } });
        Assert.Equal(new[] { "Bob asks to join", "m6" }, box.GetMsgList().Take(2).Select(m => m.MsgText));

        box.ShowUI(null, null, true);
        // The clear button runs the ignore action of each notification. The frame that follows
        // lets the clearing finish before the view hides.
        box.GetComponentInChildren<MsgBoxView>().OnClearBtnClick();
        EngineLoop.RunFrame();
        box.HideUI();
        Assert.True(ignored);
        Assert.Empty(box.GetMsgList());
        // Passing true also counts inactive rows, so the rows must be gone rather than only
        // hidden.
        Assert.Empty(grid.GetComponentsInChildren<MsgBoxViewItem>(true));
        // With no messages the icon turns to icon_xx and stops pulsing.
        Assert.Equal("icon_xx", icon.sprite.name);
        Assert.False(icon.GetComponent<TweenScale>().enabled);
    }

    [Fact]
    public void TieshiStacksThreeTipsTheFourthPushesTheOldestOut_AllLeaveAfterEightSeconds()
    {
        TieshiTipsControl tips = CommonUI.Instance.TieshiTips;
        // The top slot is pinned at y 90 and the out frame at (-200, 90), so the expected
        // positions are fixed. Tips stack at 90, 45 and 0, with the newest at 0 and each older tip
        // 45 higher.
        tips.transform.Find("m_Top").localPosition = new Vector3(0f, 90f, 0f);
        tips.transform.Find("m_OutFrame").localPosition = new Vector3(-200f, 90f, 0f);
        for (int i = 0; i < 3; i++)
            tips.Push("tip" + i);
        // Six real seconds allows for the three tips coming in one interval apart.
        Assert.True(RunRealUntil(() => Stack(tips) == "tip0 90, tip1 45, tip2 0", 6f));

        // The row of the oldest tip is kept so the test can watch it leave.
        Transform oldest = ShownTexts(tips).First(t => t.text == "tip0").transform.parent;
        bool reachedOutFrame = false;
        tips.Push("tip3");
        // On every frame the test records whether the oldest row reaches the out-frame position
        // while the fourth tip moves in.
        Assert.True(RunRealUntil(() => Stack(tips) == "tip1 90, tip2 45, tip3 0", 4f, () => reachedOutFrame |= oldest.localPosition == new Vector3(-200f, 90f, 0f)));
        Assert.True(reachedOutFrame);

        // 8 × 30 + 20 frames covers the eight-second life of the tips with a small margin.
        EngineLoop.RunFrames(8 * 30 + 20);
        Assert.Empty(ShownTexts(tips));
    }

    [Fact]
    public void TieshiTipStillShowsWhenTheOldestExpiresWhileMovingUpForIt()
    {
        TieshiTipsControl tips = CommonUI.Instance.TieshiTips;
        tips.Push("first");
        Assert.True(RunRealUntil(() => Stack(tips) == "first 0", 2f));
        // This stops five frames short of the first tip's eight seconds, so it expires while it is
        // moving up for the next tip.
        EngineLoop.RunFrames(8 * 30 - 5);
        // The real sleep lets the wall-clock interval pass, so the second push is not held back.
        Thread.Sleep(1100);
        tips.Push("second");
        EngineLoop.RunFrames(30);
        Assert.Equal("second 0", Stack(tips));
    }

    [Fact]
    public void BubbleFloatsFadingAndIsFreedAfterTwoSeconds_DanceSceneDropsUnlessForced()
    {
        BubbleTipsControl bubbles = CommonUI.Instance.BubbleTips;
        bubbles.Push("hi");
        // After 31 frames the bubble is about one second into its two seconds. An alpha between
        // 0.6 and 0.7 shows that it fades as it floats.
        EngineLoop.RunFrames(31);
        Text text = Assert.Single(ShownTexts(bubbles));
        Assert.Equal("hi", text.text);
        Assert.InRange(text.transform.parent.GetComponent<CanvasRenderer>().GetAlpha(), 0.6f, 0.7f);
        // 64 frames in total is past two seconds, so the bubble's row is switched off.
        EngineLoop.RunFrames(33);
        Assert.Empty(ShownTexts(bubbles));
        Assert.False(text.transform.parent.gameObject.activeSelf);

        // In the dance scene a plain bubble is dropped and a Tieshi tip is held.
        GlobalDefine.s_CurPlayerLocation = EPlayerLocation.DANCESCENE;
        try
        {
            bubbles.Push("x");
            CommonUI.Instance.TieshiTips.Push("held");
            // The wait runs frames for 1.1 real seconds, so a tip that was not held would have had
            // time to appear.
            RunRealUntil(() => false, 1.1f);
            Assert.Empty(ShownTexts(bubbles));
            Assert.Empty(ShownTexts(CommonUI.Instance.TieshiTips));
            // The second argument forces the bubble through the dance-scene filter.
            bubbles.Push("x", true);
            EngineLoop.RunFrame();
            Assert.Equal("x", Assert.Single(ShownTexts(bubbles)).text);
        }
        finally
        {
            GlobalDefine.s_CurPlayerLocation = EPlayerLocation.None;
        }
        // Once the location is reset, one frame releases the held tip.
        EngineLoop.RunFrame();
        Assert.Equal("held", Assert.Single(ShownTexts(CommonUI.Instance.TieshiTips)).text);
        // Nine seconds of frames let the held tip expire, so later tests start with an empty
        // stack.
        EngineLoop.RunFrames(9 * 30);
    }

    [Fact]
    public void ServerAnnouncementsScrollNormalShowEmergencyForItsTime_TapDimsForFourSeconds()
    {
        AnnounceTipsControl banner = CommonUI.Instance.AnnounceTips;
        Transform t = banner.transform;
        Dispatch(ProtoID.CMD_CHAT_ANNOUNCE_NTF, new AnnounceNtf { type = EAnnounceType.Normal, text = "news" });
        Dispatch(ProtoID.CMD_CHAT_ANNOUNCE_NTF, new AnnounceNtf { type = EAnnounceType.Emergency, text = "now" });
        EngineLoop.RunFrame();
        Text normal = t.Find("NormalBar/m_NormalText").GetComponent<Text>();
        Assert.Equal("news", normal.text);
        // A normal announcement scrolls in NormalBar, and the background and button are shown with
        // it.
        Assert.True(normal.gameObject.activeInHierarchy && t.Find("m_Background").gameObject.activeSelf && t.Find("m_Button").gameObject.activeSelf);
        Assert.Equal("now", t.Find("m_EmergencyText").GetComponent<Text>().text);

        // A tap dims the background to 0.2, and it comes back to 1 after four seconds, here 4 × 30
        // + 3 frames.
        banner.OnClick();
        Assert.Equal(0.2f, t.Find("m_Background").GetComponent<CanvasRenderer>().GetAlpha());
        EngineLoop.RunFrames(4 * 30 + 3);
        Assert.Equal(1f, t.Find("m_Background").GetComponent<CanvasRenderer>().GetAlpha());
        // About five seconds have now run, enough for the emergency text's time to end.
        EngineLoop.RunFrames(30);
        Assert.False(t.Find("m_EmergencyText").gameObject.activeSelf);

        // The expected scroll time in seconds is (600 + text width + 1) / 100. A text 199 wide
        // gives 8 s.
        float scroll = (600f + normal.preferredWidth + 1f) / 100f;
        // The frames already run, 5 × 30 + 3, are taken off, and a further 5, so the text is still
        // scrolling just before its end. The next 10 frames finish it, and the whole banner then
        // hides.
        EngineLoop.RunFrames((int)(scroll * 30) - 5 * 30 - 5);
        Assert.True(normal.gameObject.activeInHierarchy);
        EngineLoop.RunFrames(10);
        Assert.False(normal.gameObject.activeInHierarchy || t.Find("m_Background").gameObject.activeSelf || t.Find("m_Button").gameObject.activeSelf);
    }

    [Fact]
    public void WaitRoomMessagesInTheWaitRoomScrollOneAfterAnother()
    {
        Text normal = CommonUI.Instance.AnnounceTips.transform.Find("NormalBar/m_NormalText").GetComponent<Text>();
        // WaitRoomHasten messages are shown only with the wait room window open and the location
        // set to the wait room.
        UIManager.ShowUISync(EWndID.UI_WaitRoom);
        GlobalDefine.s_CurPlayerLocation = EPlayerLocation.DANCEWAITROOM;
        try
        {
            Dispatch(ProtoID.CMD_CHAT_ANNOUNCE_NTF, new AnnounceNtf { type = EAnnounceType.WaitRoomHasten, text = "ready?" });
            Dispatch(ProtoID.CMD_CHAT_ANNOUNCE_NTF, new AnnounceNtf { type = EAnnounceType.WaitRoomHasten, text = "go" });
            // The first message shows within two frames, and the second waits its turn.
            EngineLoop.RunFrames(2);
            Assert.Equal("ready?", normal.text);
            // Ten seconds later the second message has replaced the first.
            EngineLoop.RunFrames(10 * 30);
            Assert.Equal("go", normal.text);
        }
        finally
        {
            GlobalDefine.s_CurPlayerLocation = EPlayerLocation.None;
            UIManager.HideUI(EWndID.UI_WaitRoom);
            // Clearing, then ten seconds of frames, leaves the banner idle for later tests.
            CommonUI.Instance.AnnounceTips.ClearAllTips();
            EngineLoop.RunFrames(10 * 30);
        }
    }
}

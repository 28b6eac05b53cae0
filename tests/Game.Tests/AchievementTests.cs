/*
 * These tests drive the achievement window end to end. Each test starts from static achievement
 * and medal tables, a male player, and an achievement list reply played back by the scripted
 * server. The tests then act through window methods, simulated clicks and dispatched notices, and
 * read rows and text back through the scene by path. Several pieces of state are shared statics:
 * the scripted server connection, the login flag and the logic singletons. For that reason the
 * fixture is in the ClientNet collection, which keeps it from running in parallel with the other
 * tests that use them, and Dispose undoes the setup.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Protocols;
using StaticData;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[Collection("ClientNet")]
public sealed class AchievementTests : IDisposable
{
    const string Wnd = "UIManager/UI_Achievement/";
    readonly GamePlayer m_Player;

    /// <summary>The text of child `field` (or the text) of each active row under path.</summary>
    static string[] Rows(string path, string field = null)
    {
        return GameObject.Find(path).transform.Cast<Transform>().Where(t => t.gameObject.activeSelf)
            .Select(t => (field == null ? t : t.Find(field)).GetComponent<Text>().text).ToArray();
    }

    public AchievementTests()
    {
        // The tables are filled before the list request. That way the reply's ids resolve to these
        // rows when the window builds its lists.
        StaticDataVisitor.Instance.SetTable(typeof(AchievementEntry), new List<AchievementEntry>
        {
            Row<AchievementEntry>("Id", 1010101, "Catalog", 1, "Name", "First Dance", "Desc", "Dance 10 songs", "RewardPoint", 10,
                "Priority", 1, "Medal", 501, "MaleReward", "101,2,0"),
            Row<AchievementEntry>("Id", 1010201, "Catalog", 1, "Name", "Star", "Priority", 2, "RewardPoint", 20, "CountType", 2),
            Row<AchievementEntry>("Id", 1020101, "Catalog", 2, "Name", "Guild Friend"),
        });
        StaticDataVisitor.Instance.SetTable(typeof(MedalConf), new List<MedalConf>
        {
            Row<MedalConf>("Id", 501, "Icon", "m501", "IconPath", "medal", "Desc", "Gold", "Name", "Sun"),
            Row<MedalConf>("Id", 503, "Icon", "M503", "IconPath", "medal3", "Desc", "Bronze", "Name", "Moon"),
        });
        m_Player = new GameObject("MainPlayer").AddComponent<GamePlayer>();
        m_Player.PlayerAttr.AttrData = new PlayerAttrData { Sex = ESex.Male };
        SetMain("s_MainPlayer", m_Player);
        SetMain("s_MainGame", m_Player.gameObject.AddComponent<GameMain>());
        LogicManager.logicmanager.ReAwake();
        // The scripted server replays achievement.json. DispatchUntil pumps messages until the
        // list reply has been handled, so the window opens on loaded data.
        ScriptServer.Connect("achievement.json");
        ClientNet.SendMessage(new AchievementListReq());
        ScriptServer.DispatchUntil((ushort)ProtoID.CMD_ACHIEVEMENT_LIST_RSP);
        UIManager.ShowUISync(EWndID.UI_Achievement);
        EngineLoop.RunFrame();
    }

    AchievementUIControl Window { get { return (AchievementUIControl)UIManager.uimanager.GetUIWnd(EWndID.UI_Achievement); } }

    public void Dispose()
    {
        ScriptServer.Disconnect();
        UIManager.HideUI(EWndID.UI_Achievement);
        AchievementLogic.Instance.ClearLogicData();
        // The order here undoes the constructor. The final frame lets destroyed and hidden objects
        // settle before the next test.
        GamePlayer.DestoryPlayer(m_Player);
        SetMain<GameMain>("s_MainGame", null);
        StaticDataVisitor.Instance.SetTable(typeof(AchievementEntry), new List<AchievementEntry>());
        StaticDataVisitor.Instance.SetTable(typeof(MedalConf), new List<MedalConf>());
        EngineLoop.RunFrame();
    }

    [Fact]
    public void ListReply_WindowShowsPointsRowsByPriorityHistoryAndRewards()
    {
        Assert.Equal("30/100", GameHarness.TextOf(Wnd + "m_ProgressPercent"));
        // The rows are ordered by Priority, 1 before 2. "Star" has no Desc, so its condition text
        // is the empty string.
        Assert.Equal(new[] { "First Dance", "Star" }, Rows(Wnd + "m_RootNode", "m_TitleTxt"));
        Assert.Equal(new[] { "Dance 10 songs", "" }, Rows(Wnd + "m_RootNode", "m_ConditionTxt"));
        Assert.Equal(new[] { "10", "20" }, Rows(Wnd + "m_RootNode", "m_Points"));

        Window.OnClickHistoryBtn();
        Assert.Equal(new[] { "Guild Friend" }, Rows(Wnd + "m_CompletedAchievementBox/m_Parent", "m_TitleTxt"));
        Assert.Equal(new[] { "2024.05.01" }, Rows(Wnd + "m_CompletedAchievementBox/m_Parent", "m_TimeText"));

        Window.OnClickRewardBtn();
        Assert.Equal(new[] { "First Dance" }, Rows(Wnd + "m_RewardBox/m_Layout", "m_AchivementName"));
        Assert.Equal(new[] { "Activity_Go" }, Rows(Wnd + "m_RewardBox/m_Layout", "m_ButtonText"));
        AchievementRewardItem reward = GameObject.Find(Wnd + "m_RewardBox/m_Layout").GetComponentInChildren<AchievementRewardItem>();
        Assert.True(reward.transform.Find("m_GoButton").GetComponent<Button>().interactable);
        // The male player gets MaleReward "101,2,0". The test expects this as item 101 with count
        // 2, shown as "101 x2".
        Assert.Equal(new[] { "101 x2" }, Rows(Wnd + "m_RewardBox/m_Layout/" + reward.name + "/m_RewardGroup"));
        ExampleHost.Click(reward.transform.Find("m_GoButton").gameObject);
        // GameObject.Find returns null here, so after the go button the reward box is no longer
        // active in the scene.
        Assert.Null(GameObject.Find(Wnd + "m_RewardBox"));
    }

    [Fact]
    public void CompletedNotice_LeavesRestAndShowsTipThatFadesIntoPool()
    {
        // The completion tip is tested with the shared login flag set. The test clears the flag
        // again at its end, because the flag outlives the test.
        LoginLogic.loginLogic.IsLoginSuccess = true;
        GameHarness.Dispatch(ProtoID.CMD_ACHIEVEMENT_COMPLETED_NTF, new AchievementCompletedNtf
        {
            progress = { CurrentPoint = 40, TotalPoint = 100 },
            item = { Id = 1010101, flag = EAchievementFlag.Completed },
        });
        // Completing 1010101 drops "First Dance" from the open list. The notice's progress
        // replaces the 30/100 set by the list reply.
        Assert.Equal(new[] { "Star" }, Rows(Wnd + "m_RootNode", "m_TitleTxt"));
        Assert.Equal("40/100", GameHarness.TextOf(Wnd + "m_ProgressPercent"));

        EngineLoop.RunFrame();
        AchievementTipItemBase tip = GameObject.Find("CommonUI/AchievementTips/m_RootNode").GetComponentInChildren<AchievementTipItemBase>();
        Assert.Equal("First Dance", tip.transform.Find("m_TitleTxt").GetComponent<Text>().text);
        Assert.True(tip.transform.Find("m_FinishTag").gameObject.activeSelf);
        // After the first frame the tip is still shown at 95 more frames and gone at 100. So it
        // lasts between 96 and 100 frames and then returns to the m_CacheNode pool.
        EngineLoop.RunFrames(95);
        Assert.True(tip.gameObject.activeSelf);
        EngineLoop.RunFrames(5);
        Assert.False(tip.gameObject.activeSelf);
        Assert.Equal("m_CacheNode", tip.transform.parent.name);
        LoginLogic.loginLogic.IsLoginSuccess = false;
    }

    [Fact]
    public void MedalIcons_PanelListsOwnedMedals_ClickWears_ReplyBubbleAndWornRowFollow()
    {
        using (new TempAppDir())
        {
            Directory.CreateDirectory(GlobalDefine.AppDir + "/Atlas");
            // An empty atlas file for IconPath medal3 is enough for medal 503's icon load to
            // finish in the temp app dir.
            File.WriteAllBytes(GlobalDefine.AppDir + "/Atlas/medal3.atl", new byte[0]);
            MedalItem medal = new GameObject("Medal").AddComponent<MedalItem>();
            Image icon = medal.transform.Find("m_Obj").GetComponent<Image>();
            // With id 0 the icon shows the default sprite at once. With a real id it stays hidden
            // until its sprite has loaded, within 3 frames here. The expected sprite name is lower
            // case, though the row's Icon is M503.
            medal.Init(0);
            Assert.True(icon.gameObject.activeSelf);
            Assert.Equal("m_MedalDefaultSprite", icon.sprite.name);
            medal.Init(503);
            medal.SetViewVisible(true);
            Assert.False(icon.gameObject.activeSelf);
            Assert.True(EngineLoop.RunUntil(() => icon.gameObject.activeSelf, 3));
            Assert.Equal("m503", icon.sprite.name);
            UnityEngine.Object.Destroy(medal.gameObject);
        }

        GameHarness.Dispatch(ProtoID.CMD_PLAYER_MEDAL_NTF, new PlayerMedalNtf { _medal_dict = { { 1, 501 }, { 2, 503 } } });
        // From "501|0|x|7" only 501 and 7 come back: the 0 and the non-numeric x are dropped.
        Assert.Equal(new List<int> { 501, 7 }, AchievementLogic.Instance.GetHeadMedalIDs("501|0|x|7"));
        m_Player.PlayerAttr.AttrData = LoginLogic.loginLogic.m_MainPlayerAttr;
        m_Player.PlayerAttr.AttrData.Medal = "501";
        // Clicking panel 1 and then panel 0 leaves toggle 0 on and the medal panel showing, as the
        // dump checks.
        ExampleHost.Run("click " + Wnd + "m_PanelToggles_1");
        ExampleHost.Run("click " + Wnd + "m_PanelToggles_0");
        Assert.Contains("m_PanelToggles_0 [on]\n  m_PanelToggles_1 [off]", ExampleHost.Dump(Wnd.TrimEnd('/')));
        const string Items = Wnd + "m_MedalPanel/m_InfoView/m_ItemParent";
        Assert.Equal(new[] { "Gold", "Bronze" }, Rows(Items, "m_TextDesc"));
        Assert.Equal(new[] { "Sun", "Moon" }, Rows(Items, "m_TextName"));
        // The worn medal 501 gets the m_Line mark and a disabled button, while 503 can still be
        // clicked. After the success reply the two swap.
        Assert.Equal(new[] { true, false }, GameObject.Find(Items).transform.Cast<Transform>().Select(t => t.Find("m_Line").gameObject.activeSelf));
        Button[] rows = GameObject.Find(Items).GetComponentsInChildren<Button>();
        Assert.Equal(new[] { false, true }, rows.Select(b => b.interactable));

        ExampleHost.Run("click " + Items + "/" + rows[1].name + "#2");
        ScriptServer.DispatchUntil((ushort)ProtoID.CMD_PLAYER_UPDATE_MEDAL_RSP);
        Assert.Equal("Medal_SettingSuccess", LastBubble());
        Assert.Equal(new[] { true, false }, rows.Select(b => b.interactable));
        // A reply with a nonzero error_code gives the failure bubble instead.
        GameHarness.Dispatch(ProtoID.CMD_PLAYER_UPDATE_MEDAL_RSP, new PlayerUpdateMedalRsp { error_code = 1 });
        Assert.Equal("Medal_SettingFail", LastBubble());
    }

    [Fact]
    public void MedalsOfOneType_LeaveOutOwnedMedalWithoutRow()
    {
        GameHarness.Dispatch(ProtoID.CMD_PLAYER_MEDAL_NTF, new PlayerMedalNtf { _medal_dict = { { 1, 999 }, { 2, 503 } } });
        // The owned medal 999 has no MedalConf row, so it is left out and only 503 is listed.
        Assert.Equal(new[] { 503 }, AchievementLogic.Instance.GetMedalsByType(0).Select(conf => conf.Id));
    }
}

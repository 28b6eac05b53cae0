/*
 * Tests the VIP entry, the daily-reward panel and the fairy page against a main player whose
 * attribute data the tests change directly. The constructor installs that player and turns row 25
 * of the on/off table on through SetVipOn. It also loads rewards for levels 1, 5 and 20, whose
 * pipe-separated entries decide how many reward items the panel lists. Claims go to a scripted
 * server, while notifications and replies are dispatched straight into the client. Dispose
 * switches VIP off and removes the player and the fairy table.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Protocols;
using StaticData;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[Collection("ClientNet")]
public class VipTests : IDisposable
{
    /// <summary>
    /// Shared with the player built in the constructor, so tests change VIP state, level or due
    /// date by writing these fields.
    /// </summary>
    readonly PlayerAttrData m_Attr = new PlayerAttrData { Sex = ESex.Male, IsVip = true, VipLevel = 5 };

    public VipTests()
    {
        EngineLoop.Reset();
        GamePlayer player = new GameObject("MainPlayer").AddComponent<GamePlayer>();
        player.PlayerAttr.AttrData = m_Attr;
        SetMain("s_MainPlayer", player);
        LogicManager.logicmanager.ReAwake();
        SetVipOn(1);
        StaticDataVisitor.Instance.SetTable(typeof(VIPStaticData), new List<VIPStaticData>
        {
            Row<VIPStaticData>("VipLevel", 1, "VipDailyRewardMale", "30001,1,0"),
            Row<VIPStaticData>("VipLevel", 5, "VipDailyRewardMale", "30001,2,0|1,100"),
            Row<VIPStaticData>("VipLevel", 20, "VipDailyRewardMale", "30020,1,0|1,5|2,5"),
        });
        // The entry's Start hides it on the first frame, before a window shows it.
        _ = CommonUI.Instance;
        EngineLoop.RunFrame();
    }

    public void Dispose()
    {
        VipLogic.Instance.ClearLogicData();
        // Clears the fairy table that one test fills and the lobby location that another sets.
        StaticDataVisitor.Instance.SetTable(typeof(SpecialFairy), new List<SpecialFairy>());
        GlobalDefine.s_CurPlayerLocation = EPlayerLocation.None;
        SetVipOn(0);
        SetMain<GamePlayer>("s_MainPlayer", null);
        EngineLoop.Reset();
    }

    static void SetVipOn(int onOff)
    {
        // InitDate runs again after each table swap so the new switch value takes effect.
        StaticDataVisitor.Instance.SetTable(typeof(SystemOnOffStaticData), new List<SystemOnOffStaticData> { Row<SystemOnOffStaticData>("Id", 25, "OnOff", onOff) });
        SystemOnOffData.InitDate();
    }

    static VipDailyRewardInfo OpenPanel()
    {
        CommonUI.Instance.VipControl.ShowUI();
        return CommonUI.Instance.VipControl.GetComponentInChildren<VipDailyRewardInfo>();
    }

    [Fact]
    public void LobbyClickOpensTheLevelRewards_ClaimIsSentAndItsReplyDisablesTheButton()
    {
        List<string> log = ScriptServer.Connect("vip.json");
        GlobalDefine.s_CurPlayerLocation = EPlayerLocation.Lobby;
        // In the lobby, clicking the entry opens level 5's rewards. "30001,2,0|1,100" has two
        // entries, hence two children.
        CommonUI.Instance.VipEntry.OnClick(null);
        VipDailyRewardInfo info = CommonUI.Instance.VipControl.GetComponentInChildren<VipDailyRewardInfo>();
        Button button = Part<Button>(info, "m_VipDailyRewardBtn");
        Assert.Equal(SystemTips.GetTipsContent("Vip_DailyRewardInfoTitle"), Part<Text>(info, "m_TitleText").text);
        Assert.Equal(2, info.transform.Find("m_ItemContainer").childCount);
        Assert.True(button.interactable);
        Assert.Equal(SystemTips.GetTipsContent("Vip_GetDailyRewardText"), Part<Text>(info, "m_VipDailyRewardBtnText").text);

        ExampleHost.Click(button.gameObject);
        // The reply to the claim disables the button, relabels it as collected and hides the
        // network wait.
        ScriptServer.DispatchUntil((ushort)ProtoID.CMD_PLAYER_GET_VIPEVERYDAY_REWARD_RSP);
        Assert.False(button.interactable);
        Assert.Equal(SystemTips.GetTipsContent("All_HaveGet"), Part<Text>(info, "m_VipDailyRewardBtnText").text);
        Assert.False(CommonUI.Instance.NetWaitControl.gameObject.activeSelf);
        ScriptServer.Disconnect();
        Assert.Equal(new[] { "GameServer received PlayerGetVipEveryDayRewardReq" }, log);
    }

    [Fact]
    public void RewardLevelIsCappedAt20_ANonMemberPreviewsLevel1WithTheButtonOff()
    {
        // Level 25 is capped to 20, whose three entries give three items. A non-member is shown
        // level 1's single entry with the claim button off.
        m_Attr.VipLevel = 25;
        Assert.Equal(3, OpenPanel().transform.Find("m_ItemContainer").childCount);

        m_Attr.IsVip = false;
        m_Attr.VipLevel = 0;
        VipDailyRewardInfo info = OpenPanel();
        Assert.Single(info.transform.Find("m_ItemContainer").GetComponentsInChildren<VipRewardItem>());
        Assert.False(Part<Button>(info, "m_VipDailyRewardBtn").interactable);
        Assert.Equal(SystemTips.GetTipsContent("Vip_OpenVipToGetDailyRewardTip"), Part<Text>(info, "m_OpenVipTipText").text);
    }

    [Fact]
    public void EntryWarnsOnceUnderADay_ANonMemberOnOverDueGetsTheBox_SystemOffKeepsItHidden()
    {
        VipEntry entry = CommonUI.Instance.VipEntry;
        // Due in 10 hours is under a day. Two ticks of 1.1 s run the check twice, yet the message
        // box holds the warning only once.
        m_Attr.VipDueDate = ServerTime.Instance.CurServerTime.AddHours(10);
        entry.ShowUI(new GameObject("Wnd").transform);
        EngineLoop.RunFrame(1.1f);
        EngineLoop.RunFrame(1.1f);
        Assert.Equal(SystemTips.GetTipsContent("Vip_LessThanOneDay"), Part<Text>(entry, "m_VipDueDateText").text);
        Assert.Single(CommonUI.Instance.MsgBox.GetMsgList(), m => m.MsgText == SystemTips.GetTipsContent("Vip_LessThanOneDayDesc"));

        m_Attr.IsVip = false;
        // After the overdue notification, a non-member's entry reads unopened and the tips box
        // explains the expiry.
        GameHarness.Dispatch(ProtoID.CMD_PLAYER_VIP_DUE_TIME_NTF, new PlayerVipDueTimeNtf { state = EVipDueTimeState.OverDue });
        EngineLoop.RunFrame(1.1f);
        Assert.Equal(SystemTips.GetTipsContent("Vip_UnOpen"), Part<Text>(entry, "m_VipDueDateText").text);
        Assert.Equal(SystemTips.GetTipsContent("Vip_DueDesc"), GameHarness.TextOf("CommonUI/TipsBox/Text"));

        // With the switch off, ShowUI leaves the entry hidden.
        SetVipOn(0);
        entry.ShowUI();
        Assert.False(entry.gameObject.activeSelf);
    }

    [Fact]
    public void PanelBadgeGlowsOnlyAtLevel17To20()
    {
        m_Attr.VipLevel = 20;
        Transform badge = OpenPanel().transform.Find("m_VipImg");
        // Two frames let the effect appear under the badge. After dropping to level 5, the badge
        // is left with its single child.
        EngineLoop.RunFrame();
        EngineLoop.RunFrame();
        Assert.NotNull(badge.Find("VipEffect20(Clone)"));

        m_Attr.VipLevel = 5;
        OpenPanel();
        EngineLoop.RunFrame();
        EngineLoop.RunFrame();
        Assert.Equal(1, badge.childCount);
    }

    [Fact]
    public void FairyActionOpensATilePerRowWithUsesLeft_ActiveFairiesKept_ClosingThePageClosesThePanel()
    {
        StaticDataVisitor.Instance.SetTable(typeof(SpecialFairy), new List<SpecialFairy>
        {
            Row<SpecialFairy>("Id", 1, "SpecialFairyAD", "VipGodBless,2", "Desc", "d"),
            Row<SpecialFairy>("Id", 2, "SpecialFairyAD", "VipFashionCollectBtn", "Desc", "e"),
        });
        // The reply stores the active fairies and 3 uses left. Only the first tile shows that
        // count; the second shows an empty string.
        GameHarness.Dispatch(ProtoID.CMD_PLAYER_GET_SPECIAL_FAIRY_RSP, new PlayerGetSpecialFairyRsp { left_chest_crit_times = 3, fairies = { { EVipSpecialFairy.FuluStar, 1 } } });
        Assert.True(VipLogic.Instance.VipFairyDic.ContainsKey(EVipSpecialFairy.FuluStar));
        VipLogic.Instance.ShowAction = EVipUIActionType.VipFairy;
        VipControl panel = CommonUI.Instance.VipControl;
        panel.ShowUI(new GameObject("Wnd").transform, null, true);
        VipFairyAdBaseElem[] tiles = panel.transform.Find("m_FairyPage").GetComponentsInChildren<VipFairyAdBaseElem>();
        Assert.Equal(new[] { "本周剩余<color=yellow>3</color>次", "" }, tiles.Select(t => Part<Text>(t, "m_LeftTimeText").text));
        Assert.Equal("m_MainSprites_3", Part<Image>(tiles[0], "m_MainImg").sprite.name);
        string clicked = null;
        // A tile click passes its row's Desc to OnClickAction.
        tiles[0].OnClickAction = desc => clicked = desc;
        tiles[0].OnClick();
        Assert.Equal("d", clicked);
        Assert.False(panel.GetComponentInChildren<VipDailyRewardInfo>(true).gameObject.activeSelf);

        // Opening daily rewards reuses the same panel under CommonUI and hides the fairy page.
        // Closing the rewards closes the whole panel.
        VipDailyRewardInfo info = OpenPanel();
        Assert.Same(CommonUI.Instance.transform, panel.transform.parent);
        Assert.False(panel.transform.Find("m_FairyPage").gameObject.activeSelf);
        info.OnCloseView();
        Assert.False(panel.gameObject.activeSelf);

        List<string> errors = new List<string>();
        Application.LogCallback log = (text, stack, type) => errors.Add(text);
        Application.logMessageReceived += log;
        // An out-of-range action index logs an error, yet the tile still gets a sprite.
        tiles[0].RefreshUI("12", "e");
        Application.logMessageReceived -= log;
        Assert.Contains("EVipFairyAdType.index is out of range.", errors);
        Assert.Equal("m_MainSprites_9", Part<Image>(tiles[0], "m_MainImg").sprite.name);
    }
}

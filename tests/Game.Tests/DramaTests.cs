/*
 * Exercises the drama window and its dialogue view against static tables and server state that are
 * built fresh for every test. The constructor loads a skeleton and fills tables for one drama with
 * two camps, three stages, their lines and a boss. It then dispatches stamina of 40/100 with two
 * purchases allowed, plus five daily quests, and connects to a scripted server that answers a
 * stamina purchase with a buy count of 1 and then stamina of 60. Each test opens the window
 * itself; Dispose hides it, disconnects, takes the message that disconnecting queues and empties
 * the tables. The xunit collection keeps these tests from running in parallel with the others in
 * it.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using Protocols;
using StaticData;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[Collection("ClientNet")]
public class DramaTests : IDisposable
{
    /// <summary>
    /// Lines the scripted server records as requests arrive; it is only read under its own lock,
    /// through Received.
    /// </summary>
    readonly List<string> m_ServerLog;

    public DramaTests()
    {
        // The skeleton that login loads, which the window's models are made on.
        using (TempAppDir dir = new TempAppDir())
        {
            Directory.CreateDirectory(GlobalDefine.AppDir + "/Dress");
            File.WriteAllBytes(GlobalDefine.AppDir + "/Dress/bone.drs", new byte[0]);
            BoneLoader bone = BoneLoader.LoadBone();
            // The load must finish before the temporary app folder goes away at the end of the
            // using block.
            Assert.True(EngineLoop.RunUntil(() => bone.AssetReady));
        }
        Table(Row<DramaEntry>(1));
        // Camps 11 and 12 both belong to drama 1, and each stage points back to its camp, so North
        // has one stage and South has two.
        Table(Row<DramaCampEntry>(11, "DramaId", 1, "Name", "North"), Row<DramaCampEntry>(12, "DramaId", 1, "Name", "South"));
        Table(Row<DramaStageEntry>(1101, "CampId", 11, "Name", "Harbour"), Row<DramaStageEntry>(1201, "CampId", 12, "Name", "Canyon"),
            Row<DramaStageEntry>(1202, "CampId", 12, "Name", "Summit"));
        // A single price row of money type 2 and amount 20; the row below names type 2, so the
        // confirm text reads 20Gold.
        Table(Row<DramaBuyThewTimesEntry>(1, "CostMoneyType", 2, "CostMoneyNum", 20));
        Table(Row<SpecialItemResStaticData>(2, "Res", "Gold"));
        // Stage 1101 opens with a player line (NPCID 0) followed by boss 501, while stages 1202
        // and 1201 each have a single boss line and stage 1102 has none. Boss 502 has no
        // DramaBossConf row.
        Table(Row<DramaDialoguesConf>(1, "StageId", 1101, "NPCID", 0, "NpcDialogue", "Ready?"),
            Row<DramaDialoguesConf>(2, "StageId", 1101, "NPCID", 501, "NpcDialogue", "Show me"),
            Row<DramaDialoguesConf>(3, "StageId", 1202, "NPCID", 501, "NpcDialogue", "Up here?"),
            Row<DramaDialoguesConf>(4, "StageId", 1201, "NPCID", 502, "NpcDialogue", "Who goes?"));
        Table(Row<DramaBossConf>(501, "BossName", "Rival", "Sex", 2));
        // The stamina switch is turned on in the table, and InitDate reads it from there, so
        // InitDate has to run after this.
        Table(Row<SystemOnOffStaticData>((int)SystemOnOffType.DramaStrength, "OnOff", 1));
        SystemOnOffData.InitDate();
        // Reads the drama tables filled above, so it must come after them.
        DramaLogic.Instance.InitDramaStaticData();
        // A countdown of 300 seconds shows as 05:00, or as 04:xx once time has passed, which is
        // why the test pattern accepts both.
        Dispatch(ProtoID.CMD_PLAYER_STAGE_INFO_RSP, new PlayerStageInfoRsp { thew = 40, maxThew = 100, maxBuyThewTimes = 2, thewCountDownS = 300 });
        DramaQuestListRsp quests = new DramaQuestListRsp();
        // Quests 0 and 1 are rewarded and quests 2 to 4 are completed, so three are still waiting
        // to be claimed.
        for (int i = 0; i < 5; i++)
            quests.quests.Add(new DramaQuestInfo { questId = i, catalog = EDramaQuestCatalog.Daily, flag = i < 2 ? EQuestFlag.Rewarded : EQuestFlag.Completed });
        Dispatch(ProtoID.CMD_DRAMA_QUEST_LIST_RSP, quests);

        m_ServerLog = ScriptServer.Start(ScriptServer.Script("{ \"answers\": { \"DramaBuyThewReq\": [ { \"message\": \"DramaBuyThewRsp\", \"fields\": { \"thewBuyTimes\": 1 } }, { \"message\": \"DramaThewNtf\", \"fields\": { \"thew\": 60 } } ] } }"));
        // The first queued message is the connection notice; taking it here leaves the scripted
        // answers next in the queue.
        Assert.Equal(ProtoIDReserve.CMD_SERVER_CONNECTED, ScriptServer.Next().GetID());
    }

    public void Dispose()
    {
        UIManager.HideUI(EWndID.UI_Drama);
        ClientNet.DisconnectServer();
        // Takes the message queued by disconnecting, so the next constructor again finds the
        // connection notice first.
        ScriptServer.Next();
        ClearTables();
        // Runs again over empty tables so that the switch turned on above does not carry over.
        SystemOnOffData.InitDate();
    }

    string[] Received()
    {
        // Gives the server time to log what arrived before the snapshot is taken.
        Thread.Sleep(100);
        lock (m_ServerLog) return m_ServerLog.ToArray();
    }

    /// <summary>
    /// Shows the window; its tab toggles are wired by Prefabs/DramaControl.txt.
    /// </summary>
    static DramaControl Open()
    {
        UIManager.ShowUISync(EWndID.UI_Drama);
        return (DramaControl)UIManager.uimanager.GetUIWnd(EWndID.UI_Drama);
    }

    [Fact]
    public void WindowShowsStaminaQuestsAndCamps_CampButtonSwitchesMap()
    {
        DramaControl wnd = Open();
        // Lets the window fill in its texts and start the countdown before anything is checked.
        EngineLoop.RunFrames(35);

        Assert.Equal("40/100", TextOf(wnd, "m_TxtThewValue"));
        Assert.Matches("^" + SystemTips.GetTipsContent(ETipsCode.Drama_ThewTips) + @"0[45]:\d\d$", TextOf(wnd, "m_TxtTips"));
        Assert.Equal("(3)", TextOf(wnd, "m_QuestCountTxt"));
        // Only camp buttons placed directly under m_CampBtnPTF are counted.
        CampBtnItem[] camps = wnd.GetComponentsInChildren<CampBtnItem>().Where(c => c.transform.parent.name == "m_CampBtnPTF").ToArray();
        Assert.Equal(new[] { "North", "South" }, camps.Select(c => TextOf(c, "m_TxtName")));
        // The first camp is selected when the window opens, so only its stage is listed.
        Assert.Equal("North", TextOf(wnd, "DMapView/m_TxtCampName"));

        Assert.Equal(new[] { "Harbour" }, wnd.transform.Find("DMapView/m_StageItemPTF").GetComponentsInChildren<DramaStageItem>().Select(c => TextOf(c, "m_TxtName")));

        // Choosing South replaces the stage list with its two stages.
        camps[1].transform.Find("m_Btn").GetComponent<Button>().onClick.Invoke();
        Assert.Equal("South", TextOf(wnd, "DMapView/m_TxtCampName"));
        DramaStageItem[] stages = wnd.transform.Find("DMapView/m_StageItemPTF").GetComponentsInChildren<DramaStageItem>();
        Assert.Equal(new[] { "Canyon", "Summit" }, stages.Select(c => TextOf(c, "m_TxtName")));
        // Summit is stage 1202, whose only line belongs to boss 501.
        stages[1].transform.Find("m_Btn").GetComponent<Button>().onClick.Invoke();
        Assert.Equal("Up here?", TextOf(wnd, "DMapView/m_DialogureView/m_TxtContentBoss"));
    }

    [Fact]
    public void WindowWithoutDialogueAnimations_MarksModelsLoaded()
    {
        DramaControl wnd = Open();
        // Two frames are enough when there is no dialogue animation to load.
        EngineLoop.RunFrames(2);
        Assert.True(Part<DramaModelView>(wnd, "DMapView/m_DialogureView/m_OwnModel").mAniLoaded);
    }

    [Fact]
    public void AddStaminaConfirmsPriceAndBuys_AtMaxPurchasesOnlyTips()
    {
        // Format texts come from this dictionary; the keys added here are removed again at the end
        // of the test.
        Dictionary<string, string> texts = LoginLogic.loginLogic.m_ErrorCodeDic;
        texts["GuildBoss_CheckBuyTimes"] = "Pay {0}? {1} left";
        texts["DramaStage_BuyThew_Exceed_Max_Times"] = "No more today";
        DramaControl wnd = Open();
        wnd.OnClickAddThew();
        TipsBoxControl box = CommonUI.Instance.TipsBox;
        // {0} becomes the price 20 followed by the money name Gold, and {1} becomes the 2
        // purchases still left of the maximum of 2.
        Assert.Equal("Pay 20Gold? 2 left", TextOf(box, "Text"));

        box.transform.Find("Yes").GetComponent<Button>().onClick.Invoke();
        Assert.Contains("GameServer received DramaBuyThewReq", Received());
        // Dispatches the two scripted answers in order: buy count 1, then stamina 60.
        NetMsgDispatcher.DispatchNetMsg(ScriptServer.Next());
        NetMsgDispatcher.DispatchNetMsg(ScriptServer.Next());
        EngineLoop.RunFrames(35);
        Assert.Equal("60/100", TextOf(wnd, "m_TxtThewValue"));

        // With the count at the maximum of 2, the button shows a bubble and sends nothing, so the
        // log still holds exactly one purchase request.
        DramaLogic.Instance.m_ThewBuyTimes = 2;
        wnd.OnClickAddThew();
        Assert.Equal("No more today", LastBubble());
        Assert.Single(Received(), "GameServer received DramaBuyThewReq");
        texts.Remove("GuildBoss_CheckBuyTimes");
        texts.Remove("DramaStage_BuyThew_Exceed_Max_Times");
    }

    [Fact]
    public void DialoguePlaysLinesThenFights_StageWithoutLinesStaysHidden()
    {
        GamePlayer.CreatePlayer(new PlayerAttrData { Name = "Me" }, true);
        DramaDialogureView view = new GameObject("Dialogue").AddComponent<DramaDialogureView>();
        // Starts hidden, so the later checks show whether ShowView made it visible.
        view.gameObject.SetActive(false);

        // Stage 1101 starts with the player's line, shown with the main player's name and model.
        view.ShowView(1101, false, EDramaStageType.Dance);
        Assert.True(view.transform.Find("GOPlayerDialogure").gameObject.activeSelf);
        Assert.NotNull(view.transform.Find("m_OwnModel/Player"));
        Assert.Equal("Me", TextOf(view, "m_TxtNamePlayer"));
        Assert.Equal("Ready?", TextOf(view, "m_TxtContentPlayer"));
        Assert.True(view.transform.Find("m_BtnNextPlayer").gameObject.activeSelf);

        // The boss line is the last one, so the fight button takes the place of the next button.
        view.OnClickNext();
        Assert.False(view.transform.Find("GOPlayerDialogure").gameObject.activeSelf);
        Assert.Equal("Rival", TextOf(view, "m_TxtNameBoss"));
        Assert.Equal("Show me", TextOf(view, "m_TxtContentBoss"));
        Assert.True(view.transform.Find("m_BtnFightBoss").gameObject.activeSelf);
        Assert.False(view.transform.Find("m_BtnNextBoss").gameObject.activeSelf);

        // Fighting sends the enter request and hides the view.
        view.OnClickFight();
        Assert.Contains("GameServer received DramaEnterStageReq", Received());
        Assert.False(view.gameObject.activeSelf);

        // Stage 1102 has no lines, so the view stays hidden.
        view.ShowView(1102, false, EDramaStageType.Dance);
        Assert.False(view.gameObject.activeSelf);

        // Boss 502 has no DramaBossConf row, so its name is empty, but its model is still made.
        view.ShowView(1201, false, EDramaStageType.Dance);
        Assert.Equal(("", "Who goes?"), (TextOf(view, "m_TxtNameBoss"), TextOf(view, "m_TxtContentBoss")));
        Assert.NotNull(view.transform.Find("m_BossModel/Player"));
        GamePlayer.DestoryPlayer(GamePlayer.MainPlayer);
        UnityEngine.Object.Destroy(view.gameObject);
    }
}

/*
 * Tests the luck treasure activity windows inside a GameHarness owned by the fixture, after
 * logging in as sex 2 and loading three IndianaItemEntry rows: 101 and 102 of type 1, with 101
 * recommended, and 201 of type 2. Some tests feed messages straight in with GameHarness.Dispatch.
 * Others connect to a scripted server from lucktreasure.json, step it until a given reply, then
 * check the log of what it received. Windows are opened by clicking the world entry, and rows are
 * read back through their TreasureItem ids or through text paths under the Wnd prefix. Dispose
 * hides the window, resets login and activity state and empties the tables the tests fill.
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
public sealed class LuckTreasureTests : IDisposable
{
    /// <summary>
    /// Path prefix of the luck treasure window under the UI root; child names are appended to it.
    /// </summary>
    const string Wnd = "UIManager/UI_LuckTreasure/";
    readonly GameHarness m_Game = new GameHarness();

    public LuckTreasureTests()
    {
        LogIn(null, "Sex", "2");
        // Entry 101 has 3 turns, 102 has 6 and 201 has 2; only 101 is flagged as recommended.
        StaticDataVisitor.Instance.SetTable(typeof(IndianaItemEntry), new[] { Row<IndianaItemEntry>("Id", 101, "Type", 1, "IsRecommend", 1, "TurnNum", 3),
            Row<IndianaItemEntry>("Id", 102, "Type", 1, "TurnNum", 6), Row<IndianaItemEntry>("Id", 201, "Type", 2, "TurnNum", 2) });
    }

    public void Dispose()
    {
        UIManager.HideUI(EWndID.UI_LuckTreasure);
        LoginLogic.loginLogic.IsLoginSuccess = false;
        ActivityLogic.Instance.m_IndianaListNtf = null;
        ActivityLogic.Instance.m_LuckTreasureRewardList.Clear();
        // The tables are set to empty rather than kept, since each test sets its own rows.
        foreach (Type table in new[] { typeof(IndianaItemEntry), typeof(ActivityStaticData), typeof(ItemStaticData) })
            StaticDataVisitor.Instance.SetTable(table, new object[0]);
        m_Game.Dispose();
    }

    LuckTreasureControl OpenFromHub()
    {
        // Opening from the world entry takes two frames before the window can be fetched.
        ExampleHost.Click(GameObject.Find("UIManager/UI_World/LuckTreasure"));
        EngineLoop.RunFrames(2);
        return (LuckTreasureControl)UIManager.uimanager.GetUIWnd(EWndID.UI_LuckTreasure);
    }

    static int[] ShownRows()
    {
        // Without includeInactive, Unity skips inactive children, so hidden leftover rows never
        // count.
        return GameObject.Find(Wnd + "m_ItemLayout").GetComponentsInChildren<TreasureItem>().Select(row => row.GetIndinaId()).ToArray();
    }

    [Fact]
    public void HubShowsRecommendedAndTabRows_CountsDownToEnd()
    {
        DateTime now = DateTime.Now;
        // Server time is pinned to now, so the activity's end, two hours away, drives the
        // countdown.
        ServerTime.Instance.ResetServerTime(now);
        StaticDataVisitor.Instance.SetTable(typeof(ActivityStaticData), new[] { Row<ActivityStaticData>("Id", 1101, "ActivityType", ACTIVITY_TYPE.Indiana,
            "BeginTime", now.AddHours(-1).ToString("yyyy-MM-dd HH:mm:ss"), "EndTime", now.AddHours(2).ToString("yyyy-MM-dd HH:mm:ss")) });
        PlayerIndianaListNtf list = new PlayerIndianaListNtf();
        foreach (int[] entry in new[] { new[] { 101, 1 }, new[] { 102, 2 }, new[] { 201, 1 } })
            list.IndianaList[entry[0]] = new IndianaItem { entryId = entry[0], turn = entry[1], state = EIndianaState.NotCompleted };
        GameHarness.Dispatch(ProtoID.CMD_PLAYER_INDIANA_LIST_NTF, list);
        // The game clock runs long before the window first opens.
        EngineLoop.RunFrame(600f);

        LuckTreasureControl wnd = OpenFromHub();
        Assert.Equal(101, GameObject.Find(Wnd + "m_RecommendItem").GetComponent<TreasureItem>().GetIndinaId());
        // 101 moves to the recommended slot, so the type-1 list shows only 102.
        Assert.Equal(new[] { 102 }, ShownRows());
        string prefix = SystemTips.GetTipsContent(ETipsCode.LuckTreasure_TimeToEnd);
        string text = GameHarness.TextOf(Wnd + "m_ActivityOpenTime");
        Assert.StartsWith(prefix, text);
        // The remaining time is measured from server time despite the 600 s of game clock run
        // earlier: two hours minus a few seconds, between 1:59:50 and 1:59:59.
        Assert.InRange(TimeSpan.Parse(text.Substring(prefix.Length)), new TimeSpan(1, 59, 50), new TimeSpan(1, 59, 59));

        Toggle ten = GameObject.Find(Wnd + "m_Toggles_1").GetComponent<Toggle>();
        ten.isOn = true;
        // The second tab lists type 2, which is only 201.
        wnd.OnClickTenIndiana(ten);
        Assert.Equal(new[] { 201 }, ShownRows());
        // Without 102 one slot is bound; the stale slots left over stay hidden.
        list.IndianaList.Remove(102);
        GameHarness.Dispatch(ProtoID.CMD_PLAYER_INDIANA_LIST_NTF, list);
        wnd.OnClickTenIndiana(ten);
        Assert.Equal(new[] { 201 }, ShownRows());
    }

    [Fact]
    public void QueryShowsTurnTabsAndWinnerFirst_UnreachedTurnShowsEmptyWithoutAsking()
    {
        const string View = Wnd + "m_InvolvedPlayerView/";
        // The scripted server's log records each request it receives; the test checks it at the
        // end.
        List<string> log = ScriptServer.Connect("lucktreasure.json");
        ScriptServer.DispatchUntil((ushort)ProtoID.CMD_PLAYER_INDIANA_LIST_NTF);
        LuckTreasureControl wnd = OpenFromHub();
        // Asks for the players of the first listed row.
        GameObject.Find(Wnd + "m_ItemLayout").GetComponentInChildren<TreasureItem>().OnClickPlayers();
        ScriptServer.DispatchUntil((ushort)ProtoID.CMD_PLAYER_INDIANA_RESULT_QUERY_RSP);

        IndianaTurnItem[] turns = GameObject.Find(View + "m_TurnLayout").GetComponentsInChildren<IndianaTurnItem>();
        // Six turn tabs, with the second one selected as the current turn.
        Assert.Equal(new[] { false, true, false, false, false, false }, turns.Select(turn => turn.m_toggle.isOn));
        Transform[] players = GameObject.Find(View + "m_RankLayout").transform.Cast<Transform>().ToArray();
        // The winner comes first, with its success mark and winning code; only the first row shows
        // the VIP mark.
        Assert.Equal(new[] { "Bob", "Ann" }, players.Select(p => p.Find("m_NameTxt").GetComponent<Text>().text));
        Assert.True(players[0].Find("m_SuccessObj").gameObject.activeSelf);
        Assert.Equal("1000007", players[0].Find("m_CodeItem/m_CodeTxt").GetComponent<Text>().text);
        Assert.Equal(new[] { true, false }, players.Select(p => p.Find("m_VipImg").gameObject.activeSelf));
        Assert.True(Active(View + "m_GoBtn"));

        turns[3].m_toggle.isOn = true;
        turns[3].OnClickToggle(turns[3].m_toggle);
        // Turn 4 lies beyond the current turn 2, so the empty text names both numbers and no query
        // is sent.
        Assert.Equal(SystemTips.GetTipsContent(ETipsCode.LuckTreasure_TurnEmptyTxt, "4", "2"), GameHarness.TextOf(View + "m_EmptyTxt"));
        Assert.False(Active(View + "m_MyCodeObj"));
        // Exiting tells the server the window closed and returns to the world window.
        wnd.OnExit();
        // A record request and its reply make a round trip, so every earlier request is in the log
        // before the log is checked.
        ClientNet.SendMessage(new PlayerMyIndianaRecordReq());
        ScriptServer.DispatchUntil((ushort)ProtoID.CMD_PLAYER_INDIANA_RESULT_RECORD_RSP);
        // Exactly one query in the log shows that the unreached turn asked nothing.
        Assert.Single(log, line => line.StartsWith("GameServer received PlayerIndianaResultQueryReq"));
        Assert.Contains(log, line => line.StartsWith("GameServer received IndianaClientCloseUI"));
        Assert.True(Active("UIManager/UI_World"));
        ScriptServer.Disconnect();
    }

    [Fact]
    public void PlayersOfAShorterThenALongerQueryAreAllShown()
    {
        ScriptServer.Connect("lucktreasure.json");
        ScriptServer.DispatchUntil((ushort)ProtoID.CMD_PLAYER_INDIANA_LIST_NTF);
        OpenFromHub();
        // Replies of 3, then 1, then 2 players for the same entry and turn; only the last reply's
        // rows stay active.
        foreach (string[] names in new[] { new[] { "Cid", "Dee", "Eve" }, new[] { "Cid" }, new[] { "Dee", "Eve" } })
        {
            PlayerIndianaResultQueryRsp rsp = new PlayerIndianaResultQueryRsp { entryId = 102, Turn = 1 };
            for (int i = 0; i < names.Length; i++)
                rsp.playerList[(ulong)(9100 + i)] = new IndianaPlayer { roleId = (ulong)(9100 + i), name = names[i] };
            GameHarness.Dispatch(ProtoID.CMD_PLAYER_INDIANA_RESULT_QUERY_RSP, rsp);
        }
        Transform rows = GameObject.Find(Wnd + "m_InvolvedPlayerView/m_RankLayout").transform;
        Assert.Equal(new[] { "Dee", "Eve" }, rows.Cast<Transform>().Where(row => row.gameObject.activeSelf).Select(row => GameHarness.TextOf(row, "m_NameTxt")));
        ScriptServer.Disconnect();
    }

    [Fact]
    public void RecordRowListsWinningCodeFirst_AnnouncementShowsCountOfNonEquip()
    {
        StaticDataVisitor.Instance.SetTable(typeof(ItemStaticData), new[] { Row<ItemStaticData>("Id", 30001, "Name", "Star Crown") });
        // Built by hand, outside any window.
        MyCodeMessage record = new GameObject("Record").AddComponent<MyCodeMessage>();
        // The item string gives item 30001 with count 1. Each record pairs a code with 1 for the
        // winning code and 0 otherwise.
        MyIndianaRecordItem item = new MyIndianaRecordItem { dtPhase = new DateTime(2024, 5, 1), turn = 3, item = "30001,1,0" };
        item.records.AddRange(new[] { new KeyValuePair<string, int>("1000001", 0), new KeyValuePair<string, int>("1000002", 1) });
        record.InitData(item);
        Assert.Equal(SystemTips.GetTipsContent(ETipsCode.LuckTreasure_RecordMsg, "2024/05/01", "3"), record.transform.Find("m_DateTxt").GetComponent<Text>().text);
        Assert.Equal("Star Crown", record.transform.Find("m_ItemName").GetComponent<Text>().text);
        Func<string[]> codes = () => record.GetComponentsInChildren<CodeItem>().Select(code => code.transform.Find("m_CodeTxt").GetComponent<Text>().text).ToArray();
        // 1000002 won, so it is listed before 1000001 even though it comes second in the records.
        Assert.Equal(new[] { "1000002", "1000001" }, codes());
        item.records.RemoveAt(0);
        // Re-initing with fewer records leaves only the remaining code shown.
        record.InitData(item);
        Assert.Equal(new[] { "1000002" }, codes());

        // 52 codes fill the 50 rows; scrolling one row (three codes) past the top shows codes 4 to 52.
        item.records.Clear();
        item.records.AddRange(Enumerable.Range(1, 52).Select(i => new KeyValuePair<string, int>(i.ToString(), 0)));
        record.InitData(item);
        record.transform.Find("m_CodeListView/m_VLGTrans").GetComponent<RectTransform>().anchoredPosition = new Vector2(0, 50);
        // Called directly so the list rebinds at the new offset.
        record.GetComponentInChildren<CodeListView>().OnScrollContentValueChanged(Vector2.zero);
        Assert.Equal(Enumerable.Range(4, 49).Select(i => i.ToString()), codes());

        IndianaBoardItem board = new GameObject("Board").AddComponent<IndianaBoardItem>();
        board.InitMsg(new IndianaAnnouncementItem { entryId = 101, rewardItem = "30001,1,0", rewardRoleName = "Bob", rewardRoleId = 9002, dtPhase = new DateTime(2024, 5, 1), turn = 3 });
        // Item 30001 only has a name here, so the count shows as 1 followed by the All_One unit
        // text.
        Assert.Equal("Star Crown(1" + SystemTips.GetTipsContent("All_One") + ")", board.transform.Find("m_ItemMsg").GetComponent<Text>().text);
    }

    [Fact]
    public void RowBuyShowsPrizeAndPrice_CountOfThreeSent_RefusedBuyShowsTip()
    {
        const string Panel = Wnd + "m_BuyViewView";
        List<string> log = ScriptServer.Connect("lucktreasure.json");
        ScriptServer.DispatchUntil((ushort)ProtoID.CMD_PLAYER_INDIANA_LIST_NTF);
        OpenFromHub();
        TreasureItem row = GameObject.Find(Wnd + "m_ItemLayout").GetComponentInChildren<TreasureItem>();
        ExampleHost.Click(row.transform.Find("m_BuyBtn").gameObject);
        // The row's buy button fills the panel with the prize name, its price 5 and a quantity of
        // 1, all from the scripted list.
        Assert.Equal(new[] { "Moon Ring", "5", "1" }, new[] { "m_ItemName", "m_PriceText", "m_Regulator/m_QuantityText" }.Select(text => GameHarness.TextOf(Panel + "/" + text)));
        FigureRegulator count = GameObject.Find(Panel + "/m_Regulator").GetComponent<FigureRegulator>();
        // Two adds raise the quantity from 1 to 3.
        count.OnClickAdd();
        count.OnClickAdd();
        ExampleHost.Click(GameObject.Find(Panel + "/m_BuyBtn"));
        // The server's buy notice closes the panel and puts the bought-codes message, with a count
        // of 3, on the row.
        ScriptServer.DispatchUntil((ushort)ProtoID.CMD_PLAYER_INDIANA_CODE_BUY_NTF);
        Assert.False(Active(Panel));
        Assert.Equal("Dancer购买了3个夺宝码", GameHarness.TextOf(row, "m_MsgTxt"));

        ExampleHost.Click(row.transform.Find("m_BuyBtn").gameObject);
        // A buy refused with CodeNotEnough shows that code's tip as a bubble and leaves the panel
        // open.
        GameHarness.Dispatch(ProtoID.CMD_PLAYER_INDIANA_CODE_BUY_RSP, new PlayerIndianaCodeBuyRsp { code = Protocols.Error.ErrorID.LuckTreasure_CodeNotEnough });
        Assert.Equal("本期剩余的夺宝码不足", LastBubble());
        Assert.True(Active(Panel));
        ScriptServer.Disconnect();
        Assert.Contains("GameServer received PlayerIndianaCodeBuyReq", log);
    }

    [Fact]
    public void WorldEntry_OpeningSoon_Open_RewardMark_Closed()
    {
        const string Entry = "UIManager/UI_World/LuckTreasure/";
        // Activity 1101 is the Indiana activity that the world entry watches.
        StaticDataVisitor.Instance.SetTable(typeof(ActivityStaticData), new[] { Row<ActivityStaticData>("Id", 1101, "ActivityType", ACTIVITY_TYPE.Indiana) });
        PlayerActivityListStateNtf list = new PlayerActivityListStateNtf();
        list.activityList.Add(new PlayerActivityStatus { activityId = 1101, activityStatus = ACTIVITY_STATUS_TYPE.UNOPENED });
        GameHarness.Dispatch(ProtoID.CMD_PLAYER_ACTIVITY_LIST_STATE_NTF, list);
        // While unopened, the entry shows the opening-soon text and no reward mark.
        Assert.Equal(SystemTips.GetTipsContent("Activity_OpeningSoon"), GameHarness.TextOf(Entry + "m_ReadyToOpenText"));
        Assert.False(Active(Entry + "m_Tilak"));

        list.activityList[0].activityStatus = ACTIVITY_STATUS_TYPE.OPENING;
        GameHarness.Dispatch(ProtoID.CMD_PLAYER_ACTIVITY_LIST_STATE_NTF, list);
        Assert.False(Active(Entry + "m_ReadyToOpenText"));
        GameHarness.Dispatch(ProtoID.CMD_PLAYER_INDIANA_OPEN_REWARD_NTF, new IndianaOpenRewardNtf { rewardList = { new ItemAddInfo { itemId = 30001, count = 1 } } });
        // A 1.1 s frame passes before the reward mark is checked.
        EngineLoop.RunFrame(1.1f);
        Assert.True(Active(Entry + "m_Tilak"));

        list.activityList[0].activityStatus = ACTIVITY_STATUS_TYPE.CLOSED;
        GameHarness.Dispatch(ProtoID.CMD_PLAYER_ACTIVITY_LIST_STATE_NTF, list);
        // Once closed, the icon sprite becomes m_IconImg_1 and the text reads closed.
        Assert.Equal("m_IconImg_1", GameObject.Find(Entry + "m_Icon").GetComponent<Image>().sprite.name);
        Assert.Equal(SystemTips.GetTipsContent("Activity_IndianaClosed"), GameHarness.TextOf(Entry + "m_ReadyToOpenText"));
    }
}

/*
 * Tests BuffLogic's handling of buff notices, the BuffTips panel that shows one buff, and
 * BuffTool's lookup of effects from an item's buffs. The constructor fills the buff and item
 * tables and reawakens the logic. It then dispatches a full snapshot: buff 1001 ends 90061.5
 * seconds ahead, and buff 1003 has no timeout and no icon. Dispose clears the logic's buffs and
 * empties both tables, so no test sees another's data.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Protocols;
using StaticData;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public sealed class BuffTests : IDisposable
{
    public BuffTests()
    {
        // Buff 1003 has an empty path and icon. It is kept in DictBuffs but never appears in the
        // sorted list.
        StaticDataVisitor.Instance.SetTable(typeof(BuffStaticData), new List<BuffStaticData>
        {
            Row<BuffStaticData>("Id", 1001, "Name", "Exp x2", "Path", "buff", "Icon", "exp2", "Index", 2, "Desc", "double exp"),
            Row<BuffStaticData>("Id", 1002, "Name", "Glow", "Path", "buff", "Icon", "glow", "Index", 1,
                "Script", "BuffScriptAddEffect", "Param1", "fx_glow"),
            Row<BuffStaticData>("Id", 1003, "Name", "Hidden", "Path", "", "Icon", ""),
        });
        StaticDataVisitor.Instance.SetTable(typeof(ItemStaticData), new List<ItemStaticData>
        {
            Row<ItemStaticData>("Id", 20001, "BuffId1", 1002, "BuffId2", 1001),
        });
        // The logic is reawakened before the snapshot so the notice reaches freshly set up
        // handlers.
        LogicManager.logicmanager.ReAwake();
        // 90061.5 seconds is 1 day, 1 hour, 1 minute and 1.5 seconds. The spare half second keeps
        // the whole-second reading steady while the test runs.
        GameHarness.Dispatch(ProtoID.CMD_BUFF_PLAYER_BUFF_NTF, new PlayerBuffNtf { m_dictBuffs =
        {
            { 1001, Buff(1001, ServerTime.Instance.CurServerTime.AddSeconds(90061.5)) },
            { 1003, Buff(1003, DateTime.MinValue) },
        } });
    }

    public void Dispose()
    {
        BuffLogic.Instance.ClearLogicData();
        StaticDataVisitor.Instance.SetTable(typeof(BuffStaticData), new List<BuffStaticData>());
        StaticDataVisitor.Instance.SetTable(typeof(ItemStaticData), new List<ItemStaticData>());
    }

    static BuffData Buff(int id, DateTime timeout)
    {
        return new BuffData { Id = id, Timeout = timeout };
    }

    /// <summary>The tip texts of the keys (digits as they are), joined.</summary>
    static string Tip(params string[] keys)
    {
        // A key starting with a digit is kept as literal text. Tip("Buff_LeftTime", "1",
        // "All_Day") joins the Buff_LeftTime text, "1" and the All_Day text.
        return string.Concat(keys.Select(k => char.IsDigit(k[0]) ? k : SystemTips.GetTipsContent(k)));
    }

    static int[] Sorted()
    {
        return BuffLogic.Instance.GetSortedBuffs().Select(b => b.Id).ToArray();
    }

    [Fact]
    public void Notices_KeepBuffs_ShownSortedByIndex_EachChangeRaisesEvent_UnknownUpdateIgnored_NullSnapshotEmpties()
    {
        Assert.Equal(new[] { 1001 }, Sorted());
        int events = 0;
        Callback count = () => events++;
        EventManager.AddL2UEventListener("L2U_PlayerBuffNtf", count);

        GameHarness.Dispatch(ProtoID.CMD_BUFF_PLAYER_ADD_BUFF_NTF, new PlayerAddBuffNtf { m_listBuffs = { Buff(1002, DateTime.MaxValue) } });
        // Sorting is by ascending Index, so 1002 (Index 1) comes before 1001 (Index 2).
        Assert.Equal(new[] { 1002, 1001 }, Sorted());
        Assert.Equal(1, events);

        // An update for an id that is not held is dropped without raising the event. An update for
        // a held id replaces its timeout.
        GameHarness.Dispatch(ProtoID.CMD_BUFF_PLAYER_UPDATE_BUFF_NTF, new PlayerUpdateBuffNtf { buff = Buff(9999, DateTime.MaxValue) });
        Assert.False(BuffLogic.Instance.DictBuffs.ContainsKey(9999));
        Assert.Equal(1, events);
        GameHarness.Dispatch(ProtoID.CMD_BUFF_PLAYER_UPDATE_BUFF_NTF, new PlayerUpdateBuffNtf { buff = Buff(1001, DateTime.MaxValue) });
        Assert.Equal(DateTime.MaxValue, BuffLogic.Instance.DictBuffs[1001].Timeout);

        // Removing 1001 leaves 1002 and 1003. The empty snapshot then clears everything, bringing
        // the count to 4 events: add, update, remove and snapshot.
        GameHarness.Dispatch(ProtoID.CMD_BUFF_PLAYER_REMOVE_BUFF_NTF, new PlayerRemoveBuffNtf { m_listBuffIds = { 1001 } });
        Assert.Equal(new[] { 1002, 1003 }, BuffLogic.Instance.DictBuffs.Keys.OrderBy(k => k));
        GameHarness.Dispatch(ProtoID.CMD_BUFF_PLAYER_BUFF_NTF, new PlayerBuffNtf());
        Assert.Empty(Sorted());
        Assert.Equal(4, events);
        // A snapshot whose dictionary is null is treated as empty rather than failing.
        GameHarness.Dispatch(ProtoID.CMD_BUFF_PLAYER_BUFF_NTF, new PlayerBuffNtf { m_dictBuffs = null });
        Assert.Empty(Sorted());
        EventManager.RemoveL2UEventListener("L2U_PlayerBuffNtf", count);
    }

    [Fact]
    public void Tip_ShowsNameDescAndLeftTime_FollowsUpdates_HidesOnRemove()
    {
        BuffTips tips = CommonUI.Instance.BuffTips;
        Text desc = tips.transform.Find("m_DescTxt").GetComponent<Text>();
        Text duration = tips.transform.Find("m_DurationTxt").GetComponent<Text>();
        Transform canvas = new GameObject("Canvas", typeof(RectTransform)).transform;
        // One frame must pass before the panel is hidden.
        EngineLoop.RunFrame();
        Assert.False(tips.gameObject.activeSelf);

        // Buff 1003 has no description, so only its name and the colon show. A DateTime.MinValue
        // timeout hides the duration line.
        tips.BuffData = BuffLogic.Instance.DictBuffs[1003];
        Assert.Equal("Hidden:", desc.text);
        Assert.False(duration.gameObject.activeSelf);
        // A DateTime.MaxValue timeout reads as forever.
        tips.BuffData = Buff(1002, DateTime.MaxValue);
        Assert.Equal(Tip("Buff_LeftTime", "All_Forever"), duration.text);

        tips.BuffData = BuffLogic.Instance.DictBuffs[1001];
        // ShowUI moves the panel under the given canvas. The 40 frames let its text refresh.
        tips.ShowUI(canvas);
        EngineLoop.RunFrames(40);
        Assert.Same(canvas, tips.transform.parent);
        Assert.Equal("Exp x2:double exp", desc.text);
        // About 90061 seconds left shows only the two largest units: 1 day and 1 hour.
        Assert.Equal(Tip("Buff_LeftTime", "1", "All_Day", "1", "All_Hour"), duration.text);
        Assert.True(duration.gameObject.activeSelf);

        // The panel follows updates to the buff it shows. 61.5 seconds reads as 1 minute and 1
        // second.
        GameHarness.Dispatch(ProtoID.CMD_BUFF_PLAYER_UPDATE_BUFF_NTF, new PlayerUpdateBuffNtf { buff = Buff(1001, ServerTime.Instance.CurServerTime.AddSeconds(61.5)) });
        Assert.Equal(Tip("Buff_LeftTime", "1", "All_Minute", "1", "All_Second"), duration.text);
        // Removing the shown buff hides the panel.
        GameHarness.Dispatch(ProtoID.CMD_BUFF_PLAYER_REMOVE_BUFF_NTF, new PlayerRemoveBuffNtf { m_listBuffIds = { 1001 } });
        Assert.False(tips.gameObject.activeSelf);

        tips.BuffData = Buff(1001, ServerTime.Instance.CurServerTime.AddSeconds(1.1));
        tips.ShowUI(canvas);
        // With 1.1 seconds left, the panel has to hide itself once the buff runs out, so the test
        // waits up to 2000 ms for that.
        Assert.True(GameHarness.WaitFor(() => !tips.gameObject.activeSelf, 2000));
        // Free returns the panel under CommonUI.
        tips.Free();
        Assert.Same(CommonUI.Instance.transform, tips.transform.parent);
        UnityEngine.Object.Destroy(canvas.gameObject);
    }

    [Fact]
    public void ItemBuffs_OnlyAddEffectScriptsBecomeEffects()
    {
        // Item 20001 holds buffs 1002 and 1001. Only 1002 has the BuffScriptAddEffect script, so
        // it alone becomes an effect, named by its Param1.
        BuffAddEffect effect = Assert.IsType<BuffAddEffect>(Assert.Single(BuffTool.GetBuffListByItemId(20001)));
        Assert.Equal("fx_glow", effect.EffectName);
        Assert.Empty(BuffTool.GetBuffListByItemId(99999));
    }
}

using System;
using System.Collections;
using System.Collections.Generic;
using Protocols;
using StaticData;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class ActivityTests : IDisposable
{
    static T Row<T>(params object[] fields) where T : new()
    {
        T row = new T();
        for (int i = 0; i < fields.Length; i += 2)
            typeof(T).GetField((string)fields[i]).SetValue(row, fields[i + 1]);
        return row;
    }

    static void Dispatch(ProtoID id, ProtoBody body)
    {
        NetMsgDispatcher.DispatchNetMsg(new Protocol((ushort)id, body));
    }

    static Text TextAt(Component root, string path)
    {
        return root.transform.Find(path).GetComponent<Text>();
    }

    static void SetActivities(params ActivityStaticData[] rows)
    {
        StaticDataVisitor.Instance.SetTable(typeof(ActivityStaticData), rows);
        PlayerActivityListStateNtf ntf = new PlayerActivityListStateNtf();
        foreach (ActivityStaticData row in rows)
            ntf.activityList.Add(new PlayerActivityStatus { activityId = row.Id, activityStatus = ACTIVITY_STATUS_TYPE.OPENED });
        Dispatch(ProtoID.CMD_PLAYER_ACTIVITY_LIST_STATE_NTF, ntf);
    }

    public void Dispose()
    {
        UIManager.DestroyAllUI();
        EngineLoop.RunFrame();
    }

    [Fact]
    public void SelectedActivityOpensItsPage_WeekdaysOrderedInTimeRange()
    {
        SetActivities(Row<ActivityStaticData>("Id", 201, "ActivityType", ACTIVITY_TYPE.Couple, "Description", "Dance with your partner",
            "WeeklyActivity", "5,2", "BeginTime", "20:00", "EndTime", "22:00"));
        UIManager.ShowUISync(EWndID.UI_ActivityCenter, new Dictionary<string, int> { { "SelectedActivity", 201 } });
        EngineLoop.RunFrames(3);

        UIWindow wnd = UIManager.uimanager.GetUIWnd(EWndID.UI_ActivityCenter);
        Console.WriteLine(ExampleDump(wnd.transform, ""));
        Assert.Equal("Dance with your partner", TextAt(wnd, "m_ActivityContent/m_Couple/m_ActivityDescription").text);
        Assert.Equal("周二20:00 - 周五22:00", TextAt(wnd, "m_ActivityContent/m_Couple/m_TimeRange").text);
    }

    static string ExampleDump(Transform t, string indent)
    {
        string s = indent + t.name + (t.gameObject.activeSelf ? "" : " (off)") + (t.GetComponent<Text>() != null ? " '" + t.GetComponent<Text>().text + "'" : "") + "\n";
        foreach (Transform c in t) s += ExampleDump(c, indent + "  ");
        return s;
    }
}

/*
 * Exercises the game-settings window against a scripted server. Switch items send a request when
 * clicked and update from notifications, the tab row locks whichever tab is showing, the teach
 * page waits on the network, and the offset view clamps its counter. Server switches and the
 * platform value are set before LogicManager re-awakes and are restored at the end. Dispose clears
 * the stored settings and runs a frame so the next test starts empty.
 */
using System;
using System.Collections.Generic;
using Protocols;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[Collection("ClientNet")]
public sealed class SettingsTests : IDisposable
{
    const string Wnd = "UIManager/UI_GameSetting/";

    public void Dispose()
    {
        PlayerSettingsLogic.Instance.ClearLogicData();
        EngineLoop.RunFrame();
    }

    static Toggle Tab(int i)
    {
        return GameObject.Find(Wnd + "m_Toggles_" + i).GetComponent<Toggle>();
    }

    [Fact]
    public void Window_TabsLockShowPanelsModesAndOffset_TeachAndSaveRequestsSent()
    {
        string platform = PCommonLogic.StrPlatform;
        PCommonLogic.StrPlatform = "MOMO";
        ServerSetting.SwitchSetting = new SwitchSetting { playerSetting = true };
        ServerSetting.SceneSetting = new SceneSetting { danceModeMap = { { EDanceMode.Audition, true }, { EDanceMode.Bubble, false } } };
        // The statics are set before ReAwake so the logic layer reads them. The returned log lists
        // each request the scripted server got, and it is checked in order at the end.
        LogicManager.logicmanager.ReAwake();
        List<string> log = ScriptServer.Connect("settings.json");
        GameHarness.Dispatch(ProtoID.CMD_PLAYER_SETTING_NTF, new PlayerSettingNtf { offsetValue = 30 });

        // The window opens on its first tab, each switch showing the setting of its type (Prefabs/SetControl.txt).
        UIManager.ShowUISync(EWndID.UI_GameSetting);
        SetControl wnd = (SetControl)UIManager.uimanager.GetUIWnd(EWndID.UI_GameSetting);
        // Index 6 is the switch for ClothSpecialEffects, as the notification setting that type to
        // 1 turns it on.
        SettingsSwitchItem item = wnd.GetComponentsInChildren<SettingsSwitchItem>()[6];

        Assert.True(Active(Wnd + "m_Setting") && !Active(Wnd + "m_MatchTeach") && Active(Wnd + "m_GameBbsBtn"));
        // The showing tab cannot be clicked. After switching to tab 1, tab 0 unlocks and tab 1
        // locks.
        Assert.False(Tab(0).interactable);
        GameHarness.Dispatch(ProtoID.CMD_PLAYER_SETTING_NTF, new PlayerSettingNtf { settings = { { (byte)EPlayerSettingType.ClothSpecialEffects, 1 } }, offsetValue = 30 });
        Assert.True(item.GetComponentInChildren<Toggle>().isOn);
        // A click on a switch asks for the other value; the reply stores it, and a reply shows on its switch.
        Toggle sound = wnd.GetComponentsInChildren<SettingsSwitchItem>()[1].GetComponentInChildren<Toggle>();
        // Setting isOn fires the toggle's handler like a click. DispatchUntil then plays the
        // scripted replies up to the settings reply.
        sound.isOn = true;
        ScriptServer.DispatchUntil((ushort)ProtoID.CMD_PLAYER_SETTING_RSP);
        Assert.True(PlayerSettingsLogic.Instance.GetPlayerSettingsData().GetPlayerSettingsByType(EPlayerSettingType.GameSound));
        GameHarness.Dispatch(ProtoID.CMD_PLAYER_SETTING_RSP, new PlayerSettingRsp { settingType = EPlayerSettingType.GameSound });
        Assert.False(sound.isOn);

        Tab(1).isOn = true;
        Assert.True(Active(Wnd + "m_MatchTeach") && !Active(Wnd + "m_Setting"));
        Assert.True(Tab(0).interactable && !Tab(0).isOn && !Tab(1).interactable);
        Assert.True(Active(Wnd + "m_MatchTeach/m_TeachModeObjects_0") && !Active(Wnd + "m_MatchTeach/m_TeachModeObjects_1"));
        // NetWait stays up from the teach request until its reply is dispatched.
        wnd.OnClickMatchTeach(1);
        Assert.True(Active("CommonUI/NetWait"));
        ScriptServer.DispatchUntil((ushort)ProtoID.CMD_MUSIC_GET_NEWBIE_TEACH_RSP);
        Assert.False(Active("CommonUI/NetWait"));

        Tab(2).isOn = true;
        Assert.Equal("30", GameHarness.TextOf(Wnd + "m_CorrectOffsetView/m_CurOffsetText"));
        CorrectOffsetView offset = wnd.GetComponentInChildren<CorrectOffsetView>();
        // From 30, one add gives 40, a step of 10. Saving sends the offset request, the last of
        // the three the log expects.
        offset.OnClickAddBtn();
        Assert.Equal("40", GameHarness.TextOf(Wnd + "m_CorrectOffsetView/m_CurOffsetText"));
        offset.OnClickSaveBtn();
        wnd.OnClickClose();
        Assert.False(UIManager.uimanager.IsUIShowing(EWndID.UI_GameSetting));
        ScriptServer.Disconnect();
        Assert.Equal(new[] { "GameServer received PlayerSettingReq", "GameServer received GetNewbieTeachReq", "GameServer received PlayerOffsetReq" }, log);

        PCommonLogic.StrPlatform = platform;
        ServerSetting.SwitchSetting = null;
        ServerSetting.SceneSetting = null;
    }

    /// <summary>
    /// Starting 10 below the cap, holding add for 90 frames repeats but stops at 1000, and the
    /// value reaches IntonationOffset without a save. Reduce then steps back 10, and recovery sets
    /// zero.
    /// </summary>
    [Fact]
    public void OffsetHeldAdd_RepeatsUpTo1000_StoredAtOnce_RecoverGivesZero()
    {
        CorrectOffsetView view = new GameObject("Offset").AddComponent<CorrectOffsetView>();
        Text text = view.GetComponentInChildren<Text>();
        PlayerSettingsLogic.Instance.IntonationOffset = 990;
        view.ShowView();
        Assert.Equal("990", text.text);

        view.OnClickAddBtnDown();
        EngineLoop.RunFrames(90);
        view.OnClickAddBtnUp();
        Assert.Equal("1000", text.text);
        Assert.Equal(1000, PlayerSettingsLogic.Instance.IntonationOffset);
        view.OnClickReduceBtn();
        Assert.Equal("990", text.text);
        view.OnClickRecoveryBtn();
        Assert.Equal("0", text.text);
        UnityEngine.Object.Destroy(view.gameObject);
    }

    [Fact]
    public void SceneView_SettingReplyRefreshesFirstMatchingItem_NoticeAll_NothingWhenClosed()
    {
        SceneSettingsView view = new GameObject("SceneSettings").AddComponent<SceneSettingsView>();
        SettingsSwitchItem[] items = view.GetComponentsInChildren<SettingsSwitchItem>();
        Toggle[] toggles = Array.ConvertAll(items[..6], i => i.GetComponentInChildren<Toggle>());
        // Two items share one type so the test can tell a first-match refresh from a refresh of
        // all.
        items[2].SettingType = items[5].SettingType = EPlayerSettingType.ClothSpecialEffects;
        view.ShowView();
        PlayerSettingsData data = PlayerSettingsLogic.Instance.GetPlayerSettingsData();
        data.UpdatePlayerSettingsByType(EPlayerSettingType.ClothSpecialEffects, true);

        // A reply for one type refreshes only the first item of that type (index 2). A
        // notification refreshes all of them, so index 5 follows.
        EventManager.BroadcastL2UEvent("L2U_PlayerSettings_PlayerSettingRsp", EPlayerSettingType.ClothSpecialEffects);
        Assert.Equal(new[] { false, false, true, false, false, false }, Array.ConvertAll(toggles, t => t.isOn));
        EventManager.BroadcastL2UEvent("L2U_PlayerSettings_PlayerSettingNtf");
        Assert.True(toggles[5].isOn);

        // After closing, a notification that sets false leaves toggle 2 on, so a hidden view
        // ignores updates.
        view.OnCloseView();
        Assert.False(view.gameObject.activeSelf);
        data.UpdatePlayerSettingsByType(EPlayerSettingType.ClothSpecialEffects, false);
        EventManager.BroadcastL2UEvent("L2U_PlayerSettings_PlayerSettingNtf");
        Assert.True(toggles[2].isOn);
        UnityEngine.Object.Destroy(view.gameObject);
    }
}

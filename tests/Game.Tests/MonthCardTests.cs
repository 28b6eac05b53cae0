/*
 * Tests the month card window, driving it with state notifications and a scripted server. SetState
 * dispatches a card state, Show opens the window synchronously, and the asserts read its parts.
 * Every Unity log line goes into m_Logs from the constructor until Dispose, so tests can check
 * what the payment path printed. The ClientNet collection keeps these tests from running in
 * parallel with the other tests in that collection.
 */
using System;
using System.Collections.Generic;
using Protocols;
using StaticData;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[Collection("ClientNet")]
public class MonthCardTests : IDisposable
{
    readonly GameHarness m_Game = new GameHarness();
    readonly List<string> m_Logs = new List<string>();

    public MonthCardTests()
    {
        // The handler is added here and removed in Dispose, so log lines from other tests never
        // land in this list.
        Application.logMessageReceived += OnLog;
    }

    public void Dispose()
    {
        Application.logMessageReceived -= OnLog;
        m_Game.Dispose();
    }

    void OnLog(string condition, string stackTrace, LogType type)
    {
        m_Logs.Add(condition);
    }

    static MonthCardView Show()
    {
        UIManager.ShowUISync(EWndID.UI_MonthCard);
        return (MonthCardView)UIManager.uimanager.GetUIWnd(EWndID.UI_MonthCard);
    }

    static void SetState(int cardId, ACTIVITY_TARGET_STATUS_TYPE status, int remainDays)
    {
        // Product, price and reward are fixed: 30 yuan and 100 reward. Only the card id, the
        // status and the remaining days change.
        MonthCardData card = new MonthCardData { CardId = cardId, CardStatus = status, ProductId = "card_month", CostYuan = 30, Price = 30, Reward = 100, RemainDays = remainDays };
        GameHarness.Dispatch(ProtoID.CMD_PLAYER_ACTIVITY_MonthCard_State_Ntf, new PlayerActivityMonthCardStateNtf { monthCard = card });
    }

    // The art group's digits, read from the sprite each shown digit image took (m_Sprites_N).
    static string Digits(MonthCardView view)
    {
        string digits = "";
        // Only active clones are digits, so the template child is skipped.
        foreach (Transform digit in view.transform.Find("m_ArtTextGroup"))
            if (digit.name.EndsWith("(Clone)") && digit.gameObject.activeSelf)
                digits += digit.GetComponent<Image>().sprite.name.Substring("m_Sprites_".Length);
        return digits;
    }

    [Fact]
    public void ScriptCardShowsItsPrice_TheButtonChecksThePurchaseThenClaimsOnceBought()
    {
        // The script answers the client's requests, and the returned log lists every message the
        // server received.
        List<string> log = ScriptServer.Connect("monthcard.json");
        ActivityLogic.Instance.SendPlayerActivityGetListReq();
        ScriptServer.DispatchUntil((ushort)ProtoID.CMD_PLAYER_ACTIVITY_MonthCard_State_Ntf);
        MonthCardView view = Show();
        Button button = Part<Button>(view, "m_OperateBtn");
        Assert.Equal("30", Part<Text>(view, "m_Price").text);
        // Card 0 counts 30 days, and the art number is the reward times the days: 100 × 30 = 3000.
        Assert.Equal("3000", Digits(view));
        Assert.Equal(SystemTips.GetTipsContent("Activity_MonthCardDes1", "30"), Part<Text>(view, "m_Description1").text);
        Assert.Equal(SystemTips.GetTipsContent("Activity_MonthCardDes2", "100", "30"), Part<Text>(view, "m_Description2").text);
        Assert.True(view.transform.Find("m_PriceObj").gameObject.activeSelf);
        Assert.False(view.transform.Find("m_CountDownTime").gameObject.activeSelf);
        Assert.Equal("m_ButtonSprites_0", Part<Image>(view, "m_ButtonImg").sprite.name);
        Assert.True(button.interactable);

        // The click sends a purchase check and locks the button. An internal build cannot pay, so
        // the answer logs that.
        ExampleHost.Click(button.gameObject);
        ScriptServer.DispatchUntil((ushort)ProtoID.CMD_PLAYER_ACTIVITY_MonthCard_Check_Rsp);
        Assert.False(button.interactable);
        Assert.Contains("Internal cannot pay", m_Logs);

        // A COMPLETED state means the card is bought: the price is hidden, the remaining days
        // show, and the button switches to the claim sprite.
        SetState(0, ACTIVITY_TARGET_STATUS_TYPE.COMPLETED, 30);
        Assert.False(view.transform.Find("m_PriceObj").gameObject.activeSelf);
        Assert.Equal("30", Part<Text>(view, "m_CountDownTime").text);
        Assert.Equal("m_ButtonSprites_1", Part<Image>(view, "m_ButtonImg").sprite.name);
        Assert.True(button.interactable);
        // The list answer registered the month card under activity id 7.
        Assert.Equal(7, ActivityLogic.Instance.GetActivityData().GetActivityIdByType(ACTIVITY_TYPE.MonthCard));
        // The claim is answered with a new state: the button greys out and 29 days remain.
        view.OnClickOperateBtn();
        ScriptServer.DispatchUntil((ushort)ProtoID.CMD_PLAYER_ACTIVITY_MonthCard_State_Ntf);
        Assert.Equal(new Color(0.58f, 0.52f, 0.52f), Part<Image>(view, "m_ButtonImg").color);
        Assert.False(button.interactable);
        Assert.Equal("29", Part<Text>(view, "m_CountDownTime").text);
        ScriptServer.Disconnect();

        // The server got exactly one list request, one check and one claim, in that order.
        Assert.Equal(new[] { "PlayerActivityGetListReq", "PlayerActivityMonthCardCheckReq", "PlayerActivityClaimRewardReq" },
            log.ConvertAll(line => line.Substring("GameServer received ".Length)));
    }

    [Fact]
    public void OnAPlatformTheCheckedPurchaseIsPaidThere_TheUnpaidAnswerFreesTheButton()
    {
        // With the platform set, the check answer is handed to the platform SDK, which logs
        // monthPay with the product id as JSON.
        PCommonLogic.StrPlatform = "TW";
        SetState(0, ACTIVITY_TARGET_STATUS_TYPE.NOTCOMPLETED, 0);
        MonthCardView view = Show();
        GameHarness.Dispatch(ProtoID.CMD_PLAYER_ACTIVITY_MonthCard_Check_Rsp, new PlayerActivityMonthCardCheckRsp());

        Assert.Contains(m_Logs, line => line.StartsWith("PlatformSDK: monthPay {") && line.Contains("\"productId\":\"card_month\""));
        // The empty, unpaid answer frees the button and keeps the price shown.
        Assert.True(Part<Button>(view, "m_OperateBtn").interactable);
        Assert.True(view.transform.Find("m_PriceObj").gameObject.activeSelf);
    }

    [Fact]
    public void ASeasonCardCounts90Days_AnUnlistedKind365()
    {
        // Card id 1 counts 90 days: 100 × 90 gives 9000, and the description says 90.
        SetState(1, ACTIVITY_TARGET_STATUS_TYPE.NOTCOMPLETED, 0);
        MonthCardView view = Show();
        Assert.Equal("9000", Digits(view));
        Assert.Equal(SystemTips.GetTipsContent("Activity_MonthCardDes2", "100", "90"), Part<Text>(view, "m_Description2").text);

        // Card id 5 is not listed, so it counts 365 days: 36500. The open window updates in place.
        SetState(5, ACTIVITY_TARGET_STATUS_TYPE.NOTCOMPLETED, 0);
        Assert.Equal("36500", Digits(view));
    }
}

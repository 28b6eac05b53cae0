/*
 * Drives the friend screens and the role brief panel through clicks and dispatched server
 * messages, then checks the texts, active objects and requests they produce. Sent<T> returns the
 * next request the client sent, as type T. The tests use it both to check a request's fields and,
 * by the order of what it returns, to show that an earlier action sent nothing. Lily and Tom are
 * shared friend records: Lily is a female VIP at level 12 and Tom a male non-VIP at level 8. The
 * address tests fill the form-of-address table with ids 1 to 5, named Friend, Bro, Sis, Miss and
 * Sir.
 */
using System.Linq;
using Protocols;
using StaticData;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[Collection("ClientNet")]
public class FriendTests : ListenedGame
{
    static readonly FriendInfo Lily = new FriendInfo { id = 1001, name = "Lily", sex = ESex.Female, level = 12, isVIP = true, vipLevel = 3 };
    static readonly FriendInfo Tom = new FriendInfo { id = 1002, name = "Tom", sex = ESex.Male, level = 8 };

    [Fact]
    public void HubFriendsListsRecommendedPlayers_SearchShowsFirstPage_EmptySearchSendsNothing_RowOpensApplyBoxAndRemarkDialog()
    {
        // Enters the world with no buffs, so that the world window and its Friends button exist.
        EnterWorld(new PlayerBuffNtf());
        ExampleHost.Click(GameObject.Find("UIManager/UI_World/Friends"));
        // Opening the friends hub asks the server for recommended players.
        Sent<RecommendFriendReq>();
        GameHarness.Dispatch(ProtoID.CMD_FRIEND_RECOMMEND_FRIEND_RSP, new RecommendFriendRsp { friends = { Lily, Tom } });

        Transform rows = GameObject.Find("UIManager/UI_World/AddFriendPanel/m_ItemContainer").transform;
        Transform lily = rows.GetChild(0), tom = rows.GetChild(1);
        Assert.Equal(new[] { "Lily", "Lv.12", "Tom", "Lv.8" },
            new[] { TextOf(lily, "m_RemarksName"), TextOf(lily, "m_Level"), TextOf(tom, "m_RemarksName"), TextOf(tom, "m_Level") });
        // The flags for each row are m_VIP, m_Woman and m_Man, which gives true, true, false for
        // Lily and false, false, true for Tom.
        Assert.Equal(new[] { true, true, false, false, false, true },
            new[] { lily, tom }.SelectMany(r => new[] { "m_VIP", "m_Woman", "m_Man" }.Select(n => r.Find(n).gameObject.activeSelf)).ToArray());
        Table(new[] { "Friend", "Bro", "Sis", "Miss", "Sir" }.Select((name, i) => Row<SocialCallStaticData>("Id", i + 1, "Name", name)).ToArray());
        // Expanding Tom's row opens the operate panel, and its add button opens the apply box for
        // Tom.
        tom.GetComponent<AddFriendItem>().OnClickExpend();
        ExampleHost.Click(GameObject.Find("CommonUI/OperatePanel/m_AddFriendBtn"));
        Assert.Equal("Tom", CommonUI.Instance.ApplyFriendTipsBox.FriendInfo.name);
        Assert.Equal("Tom", TextOf("CommonUI/ApplyFriendTips/m_Item/m_RemarksName"));

        AddFriendPanel panel = rows.GetComponentInParent<AddFriendPanel>();
        // The second toggle switches to the search tab, which starts with an empty list.
        ExampleHost.Click(GameObject.Find("UIManager/UI_World/AddFriendPanel/m_Toggles_1"));
        Assert.Equal(0, rows.childCount);
        // The input is still empty at this point, so this search sends nothing; the request read
        // below is the one for Li.
        panel.OnClickSearch();
        GameObject.Find("UIManager/UI_World/AddFriendPanel/m_SearchInputField").GetComponent<InputField>().text = "Li";
        panel.OnClickSearch();
        SearchFriendReq req = Sent<SearchFriendReq>();
        Assert.Equal((ESearchFriendCondition.Name, "Li"), (req.condition, req.value));

        SearchFriendRsp rsp = new SearchFriendRsp();
        // Thirteen results fill only the first page of six rows, Li0 to Li5.
        for (int i = 0; i < 13; i++)
            rsp.friends.Add(new FriendInfo { id = (ulong)(3000 + i), name = "Li" + i });
        GameHarness.Dispatch(ProtoID.CMD_FRIEND_SEARCH_FRIEND_RSP, rsp);
        Assert.Equal(6, rows.childCount);
        Assert.Equal("Li5", TextOf(rows.GetChild(5), "m_RemarksName"));
        // The remark button on Li5's operate panel opens the rename dialog for Li5.
        rows.GetChild(5).GetComponent<AddFriendItem>().OnClickExpend();
        ExampleHost.Click(GameObject.Find("CommonUI/OperatePanel/m_ChangeRemarkBtn"));
        Assert.Equal("Li5", CommonUI.Instance.ChangeRemarkName.FriendInfo.name);
        Assert.True(Active("CommonUI/ChangeRemarkName"));
    }

    [Fact]
    public void ApplyOffersFormsOfAddressBySexAndSendsTheChosenOne()
    {
        Table(new[] { "Friend", "Bro", "Sis", "Miss", "Sir" }.Select((name, i) => Row<SocialCallStaticData>("Id", i + 1, "Name", name)).ToArray());
        ApplyFriendTipsBox box = CommonUI.Instance.ApplyFriendTipsBox;
        // Lily is female, and the combo starts on Friend.
        box.RefreshUI(Lily);
        box.gameObject.SetActive(true);
        CustomComboBox combo = box.GetComponentInChildren<CustomComboBox>();
        Assert.Equal("Friend", combo.m_CurText.text);

        // For a female target, combo index 2 maps to address id 4, Miss, and the request carries
        // that id along with Lily's id.
        combo.OnClickBtn(2);
        box.OnClickOk();
        ApplyAddFriendReq req = Sent<ApplyAddFriendReq>();
        Assert.Equal((1001ul, 4), (req.targetPlayerId, req.call));
        // Confirming also closes the box.
        Assert.False(box.gameObject.activeSelf);
    }

    [Fact]
    public void IncomingRequestsQueueOncePerSenderAndAreAnsweredInTurn_AClosedOneLetsTheNextShow()
    {
        Table(Row<SocialCallStaticData>("Id", 5, "Name", "Sir"));
        // Tom's request arrives twice but is queued only once, and call id 5 shows as Sir.
        GameHarness.Dispatch(ProtoID.CMD_FRIEND_APPLY_ADD_FRIEND_NTF, new ApplyAddFriendNtf { friendInfo = Tom, call = 5 });
        GameHarness.Dispatch(ProtoID.CMD_FRIEND_APPLY_ADD_FRIEND_NTF, new ApplyAddFriendNtf { friendInfo = Tom, call = 5 });
        Assert.Equal("Sir", GameHarness.TextOf("CommonUI/BeApplyFriendTips/m_CallNameText"));
        // Lily's call id 9 has no table row, so her address text is empty when her request comes
        // up.
        GameHarness.Dispatch(ProtoID.CMD_FRIEND_APPLY_ADD_FRIEND_NTF, new ApplyAddFriendNtf { friendInfo = Lily, call = 9 });

        BeApplyFriendTipsBox box = CommonUI.Instance.BeApplyFriendTipsBox;
        // Accepting answers Tom with agree true and brings up the next queued sender, Lily.
        box.OnClickOk();
        AnswerApplyFriendReq answer = Sent<AnswerApplyFriendReq>();
        Assert.Equal((1002ul, true), (answer.applyPlayerId, answer.agree));
        Assert.Equal("Lily", GameHarness.TextOf("CommonUI/BeApplyFriendTips/m_Item/m_RemarksName"));
        Assert.Equal("", GameHarness.TextOf("CommonUI/BeApplyFriendTips/m_CallNameText"));

        // Refusing answers Lily with agree false, and with the queue empty the box hides.
        box.OnClickCancel();
        answer = Sent<AnswerApplyFriendReq>();
        Assert.Equal((1001ul, false), (answer.applyPlayerId, answer.agree));
        Assert.False(box.gameObject.activeSelf);

        GameHarness.Dispatch(ProtoID.CMD_FRIEND_APPLY_ADD_FRIEND_NTF, new ApplyAddFriendNtf { friendInfo = Tom, call = 5 });
        // Closing the box answers nothing but frees it, so Lily's later request shows at once.
        box.OnClickClose();
        GameHarness.Dispatch(ProtoID.CMD_FRIEND_APPLY_ADD_FRIEND_NTF, new ApplyAddFriendNtf { friendInfo = Lily, call = 5 });
        Assert.True(box.gameObject.activeSelf);
        Assert.Equal("Lily", GameHarness.TextOf("CommonUI/BeApplyFriendTips/m_Item/m_RemarksName"));
    }

    [Fact]
    public void RemarkNameIsSentAndTheDialogReturnsHidden_EmptyNameKeepsItOpen()
    {
        ChangeRemarkName dialog = CommonUI.Instance.ChangeRemarkName;
        dialog.RefreshUI(Lily);
        dialog.ShowUI(new GameObject("Window").transform, null, true);
        // With the input empty, OK sends nothing and the dialog stays open; the Sent call below
        // finds the request for Lil.
        dialog.OnOk();
        Assert.True(dialog.gameObject.activeSelf);

        InputField field = dialog.GetComponentInChildren<InputField>();
        field.text = "Lil";
        dialog.OnOk();
        ChangeRemarkNameReq req = Sent<ChangeRemarkNameReq>();
        Assert.Equal((1001ul, "Lil"), (req.playerId, req.remarkName));
        // After sending, the dialog clears its input, moves back under CommonUI and hides.
        Assert.Equal("", field.text);
        Assert.Equal(CommonUI.Instance.GetTransform(), dialog.transform.parent);
        Assert.False(dialog.gameObject.activeSelf);
    }

    [Fact]
    public void BriefPanelShowsOwnRoleLineAndUpToThreeBuffs_FollowsAttrChange_BuffItemOpensTip_FewerBuffsReshowItems_ShownAgainAfterHideShowsTheFace_DestroyedPanelStopsListening()
    {
        // Five buffs, all drawn from the atlas named buff under the icons b1 to b5; the empty
        // atlas file written below is what gets loaded.
        Table(Enumerable.Range(1, 5).Select(id => Row<BuffStaticData>("Id", id, "Index", id, "Path", "buff", "Icon", "b" + id)).ToArray());
        System.IO.File.WriteAllBytes(GlobalDefine.BakDir + "/Atlas/buff.atl", new byte[0]);
        // The game line with id 1 is listed before entering the world, so the brief panel can show
        // its name.
        GameHarness.Dispatch(ProtoID.CMD_PLAYER_GET_LINE_LIST_RSP, new PlayerGetLineListRsp { lines = { new GameLineInfo { Id = 1, Name = "Line 1" } } });
        PlayerBuffNtf buffs = new PlayerBuffNtf();
        for (int id = 1; id <= 5; id++)
            buffs.m_dictBuffs[id] = new BuffData { Id = id };
        EnterWorld(buffs, "Name", "Amy", "Level", "20", "Sex", "2", "VIPLevel", "2", "IsVIP", "True", "LineId", "1");

        Transform brief = GameObject.Find("UIManager/UI_World/RoleBriefInfo").transform;
        Assert.Equal(new[] { "Amy", "20", "Line 1" }, new[] { TextOf(brief, "m_RoleNameTxt"), TextOf(brief, "m_TxtLevel"), TextOf(brief, "m_TxtLineName") });
        // A level change in an attribute response updates the panel's level text.
        GameHarness.Dispatch(ProtoID.CMD_PLAYER_CHANGE_ATTR_RSP, new PlayerChangeAttrRsp { req = new PlayerChangeAttrReq { dictAttrs = { { "Level", "21" } } } });
        Assert.Equal("21", TextOf(brief, "m_TxtLevel"));
        Transform items = brief.Find("m_BuffContainer");
        System.Func<int> shown = () => items.GetComponentsInChildren<BuffItem>().Length;
        // Five buffs are active, but at most three items are shown.
        Assert.Equal(3, shown());
        BuffItem first = items.GetComponentInChildren<BuffItem>();
        Image icon = first.transform.Find("m_Icon").GetComponent<Image>();
        // The icon does not appear at once; RunUntil advances the engine until the sprite is set
        // or its limit runs out.
        Assert.True(EngineLoop.RunUntil(() => icon.sprite != null, 3));
        Assert.Equal("b1", icon.sprite.name);
        ExampleHost.Click(first.transform.Find("m_Button").gameObject);
        Assert.Equal(1, CommonUI.Instance.BuffTips.BuffData.Id);
        Assert.True(Active("CommonUI/BuffTips"));
        // Removing buffs 2 to 5 leaves one item, and adding buff 2 back shows a second one.
        GameHarness.Dispatch(ProtoID.CMD_BUFF_PLAYER_REMOVE_BUFF_NTF, new PlayerRemoveBuffNtf { m_listBuffIds = { 2, 3, 4, 5 } });
        Assert.Equal(1, shown());
        GameHarness.Dispatch(ProtoID.CMD_BUFF_PLAYER_ADD_BUFF_NTF, new PlayerAddBuffNtf { m_listBuffs = { new BuffData { Id = 2 } } });
        Assert.Equal(2, shown());
        RoleBriefInfoUI panel = brief.GetComponent<RoleBriefInfoUI>();
        // Hiding and then showing the panel again reloads the head image.
        panel.HideUI();
        panel.ShowUI();
        Assert.NotNull(brief.Find("m_FaceItem/m_HeadImg").GetComponent<Image>().sprite);

        // The broadcast hides the panel while it exists; once the panel is destroyed, the show
        // broadcast no longer reaches it.
        EventManager.BroadcastU2UEvent("U2U_Role_BriefInfoUI", false);
        Assert.False(brief.gameObject.activeSelf);
        UnityEngine.Object.DestroyImmediate(brief.gameObject);
        EventManager.BroadcastU2UEvent("U2U_Role_BriefInfoUI", true);
        Assert.False(brief.gameObject.activeSelf);
    }
}

/*
 * Exercises the login flow by feeding server messages to the client through GameHarness.Dispatch,
 * then checking windows, saved settings and logic state. Tests that need the full game scene wrap
 * themselves in a GameHarness; the rest touch LoginLogic and static data directly. The paths
 * covered are role creation then role login, remembered accounts, a failed login, merging of
 * attribute changes, player settings sent as a byte map, and extra static data rows carried as
 * serialized bytes.
 */
using System;
using System.Collections.Generic;
using System.IO;
using ProtoBuf;
using Protocols;
using Protocols.Error;
using StaticData;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class LoginTests
{
    /// <summary>
    /// Shaped like LocationStaticData rows with protobuf fields 1 and 2, so a list of them
    /// serializes into bytes the client reads as those rows.
    /// </summary>
    [ProtoContract]
    private class LocationRow
    {
        [ProtoMember(1)] public int Id;
        [ProtoMember(2)] public string Name;
    }

    [Fact]
    public void NewAccountCreatesRoleThenRoleLoginEntersWorldWithItsAttrs()
    {
        using (new GameHarness())
        {
            // A login reply with no role opens role creation, and its female default hair, 20001,
            // becomes the default cloth lookup.
            UserLoginRsp rsp = new UserLoginRsp { zoneID = 3, pictureServerHostUrl = "http://127.0.0.1:9" };
            rsp.dictFemaleDefaultCloth[EItemType.Cloth_Hair] = 20001;
            GameHarness.Dispatch(ProtoID.CMD_LOGIN_USERLOGIN_RSP, rsp);
            Assert.True(UIManager.uimanager.IsUIShowing(EWndID.UI_CreateRole));
            Assert.Equal(20001, ItemBagLogic.Instance.GetDefaultClothEquip(EItemType.Cloth_Hair, ESex.Female));

            RoleLoginNtf ntf = new RoleLoginNtf { roleId = 1001 };
            ntf.systemSetting = new SystemSettingNtf { miscSetting = new MiscSetting { HeartbeatTimeout = 5000 } };
            // Attributes arrive as strings. Sex 2 becomes ESex.Female, and Name and Level form the
            // world role label as the name, Lv. and the level.
            ntf.attr = new PlayerAttrClientNtf { attrs = { { "Name", "Ann" }, { "Level", "7" }, { "Sex", "2" } } };
            ntf.buff = new PlayerBuffNtf { m_dictBuffs = { { 3, new BuffData { Id = 3 } } } };
            GameHarness.Dispatch(ProtoID.CMD_LOGIN_ROLE_LOGIN_NTF, ntf);
            // Login completes over later frames, so the loop runs until the success flag is set.
            Assert.True(EngineLoop.RunUntil(() => LoginLogic.loginLogic.IsLoginSuccess));

            Assert.Equal("Ann Lv.7", GameHarness.TextOf("UIManager/UI_World/RoleInfo"));
            Assert.Equal(1001ul, GamePlayer.MainPlayer.PlayerAttr.AttrData.RoleId);
            Assert.Equal(ESex.Female, GamePlayer.MainPlayer.PlayerAttr.AttrData.Sex);
            Assert.False(UIManager.uimanager.IsUIShowing(EWndID.UI_CreateRole));
            Assert.Equal(3, BuffLogic.Instance.DictBuffs[3].Id);
            // HeartbeatTimeout from the misc settings becomes the automatic disconnect time, 5000.
            Assert.Equal(5000, Module.ClientHeartBeat.Client.AutomaticDisconnectionObj.Instance.DisconnectTime);
            Assert.Equal("3", LoginLogic.loginLogic.ServerZoneId);
        }
    }

    [Fact]
    public void LoginRememberingTheAccountOnlyKeepsNoPassword()
    {
        using (new GameHarness())
        {
            // Account settings persist, so the finally block resets them whether or not the
            // assertions pass.
            PlayerSetting.RemeberAccount = true;
            try
            {
                LoginLogic.loginLogic.RemeberTempAcc("ann", "secret");
                GameHarness.Dispatch(ProtoID.CMD_LOGIN_USERLOGIN_RSP, new UserLoginRsp());
                // With remembering on, a login reply stores the account name but an empty
                // password.
                Assert.Equal(("ann", ""), (PlayerSetting.Account, PlayerSetting.AccountPwd));
            }
            finally
            {
                PlayerSetting.RemeberAccount = false;
                PlayerSetting.Account = PlayerSetting.AccountPwd = string.Empty;
            }
        }
    }

    [Fact]
    public void FailedLoginShowsTheErrorTipAndStaysOnLogin()
    {
        using (new GameHarness())
        {
            UIManager.ShowUISync(EWndID.UI_Login, null, EWndID.UI_SelectServer);
            bool failed = false;
            Callback onFailed = () => failed = true;
            EventManager.AddL2UEventListener("L2U_Login_UserLoginFailed", onFailed);
            GameHarness.Dispatch(ProtoID.CMD_LOGIN_USERLOGIN_RSP, new UserLoginRsp { errorCode = ErrorID.Login_PasswordWrong });
            // The listener is removed before the asserts, so a failing one leaves no listener
            // behind.
            EventManager.RemoveL2UEventListener("L2U_Login_UserLoginFailed", onFailed);

            Assert.True(failed);
            // The tip holds the localized text for Login_PasswordWrong, and the login window stays
            // up.
            Assert.Equal("账号或密码错误", GameHarness.TextOf("CommonUI/TipsBox/Text"));
            Assert.True(UIManager.uimanager.IsUIShowing(EWndID.UI_Login));
        }
    }

    [Fact]
    public void ChangeAttrRspMergesOnlyAcceptedOrUnjudgedKeys_HeadIconResult()
    {
        PlayerAttrData attr = LoginLogic.loginLogic.m_MainPlayerAttr;
        attr.Merge(new Dictionary<string, object> { { "Name", "Ann" } });
        // Marks a head icon change as in progress until the reply comes back.
        LoginLogic.loginLogic.SetHeadIcon("face.jpg");
        PlayerChangeAttrRsp rsp = new PlayerChangeAttrRsp { req = new PlayerChangeAttrReq() };
        rsp.req.dictAttrs = new Dictionary<string, string> { { "HeadIcon", "face.jpg" }, { "Sign", "hi" }, { "Name", "Bob" } };
        // Keys marked Success, or with no entry at all, are merged. HeadIcon sets Avatar and Sign,
        // which is absent from the errors, is taken too. Name was refused as already used, so it
        // keeps its old value.
        rsp.dictErrors = new Dictionary<string, ErrorID> { { "HeadIcon", ErrorID.Success }, { "Name", ErrorID.Login_RoleNameUsed } };
        GameHarness.Dispatch(ProtoID.CMD_PLAYER_CHANGE_ATTR_RSP, rsp);

        Assert.Equal(new[] { "face.jpg", "hi", "Ann" }, new[] { attr.Avatar, attr.Sign, attr.Name });
        Assert.True(LoginLogic.loginLogic.m_bSetHeadIconSuccess);
        Assert.False(LoginLogic.loginLogic.m_bSetHeadIconing);
    }

    [Fact]
    public void PlayerSettingsFromServerFormApplyEachAndUnknownReadsOff()
    {
        PlayerSettingsData settings = new PlayerSettingsData();
        // Keys are setting type bytes and values are 0 or 1. Key 200 matches no type and is
        // ignored without error.
        settings.UpdatePlayerSettings(new Dictionary<byte, byte>
        {
            { (byte)EPlayerSettingType.BackgroundMusic, 0 }, { (byte)EPlayerSettingType.StrangerInvite, 1 }, { 200, 1 },
        });

        Assert.False(settings.GetPlayerSettingsByType(EPlayerSettingType.BackgroundMusic));
        Assert.False(BgMusicManager.Instance.EnableBgMusic);
        Assert.True(settings.GetPlayerSettingsByType(EPlayerSettingType.StrangerInvite));
        // A type that was never sent reads false.
        Assert.False(settings.GetPlayerSettingsByType(EPlayerSettingType.AutoReady));
        // Updating background music also switches the music manager.
        settings.UpdatePlayerSettingsByType(EPlayerSettingType.BackgroundMusic, true);
        Assert.True(BgMusicManager.Instance.EnableBgMusic);
    }

    [Fact]
    public void ExpandStaticDataNtfAddsRowsOfTheNamedTypes()
    {
        MemoryStream data = new MemoryStream();
        BinaryWriter writer = new BinaryWriter(data);
        // BinaryWriter writes the type name with a length prefix. Flush runs before the rows are
        // written, so the name's bytes come first in the stream.
        writer.Write("LocationStaticData");
        writer.Flush();
        // The rows follow as a protobuf list with a base-128 length prefix and field number 1.
        Serializer.SerializeWithLengthPrefix(data, new List<LocationRow> { new LocationRow { Id = 77, Name = "Park" } }, PrefixStyle.Base128, 1);
        PlayerExpandStaticDataNtf ntf = new PlayerExpandStaticDataNtf { data = data.ToArray() };
        // listType names the row type by its full name.
        ntf.listType.Add(typeof(LocationStaticData).FullName);
        GameHarness.Dispatch(ProtoID.CMD_PLAYER_EXPAND_STATIC_DATA_NTF, ntf);

        Assert.Equal("Park", LoginLogic.loginLogic.GetLocationNameById(77));
        // An id with no row gives an empty string, not an error.
        Assert.Equal(string.Empty, LoginLogic.loginLogic.GetLocationNameById(78));
    }
}

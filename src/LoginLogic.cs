/*
 * Runs the client side of login and entering the game world. Network handlers registered in
 * RegistLogicMsg carry the flow forward: a successful user-login response either opens role
 * creation or sends SelectRoleReq, and the role-login notification then applies server settings,
 * buffs and attributes, fires the data requests and starts the OnLoadWorld coroutine. The lazily
 * created loginLogic singleton holds state that the UI and the handlers share: typed credentials,
 * zone and server IDs, player attributes, head-icon flags, and the expanded error-code table.
 * Coroutines upload or clean up face photos after entry. ClearLogicData resets only the
 * credentials, the MMSelfInfo and the birthday fields.
 */
using System;
using System.Collections.Generic;
using System.Collections;

using UnityEngine;

using Protocols;
using Protocols.Error;
using StaticData;
using StaticData.DynamicType;
using Module.ClientHeartBeat.Client;
using Module.Serialize;

public class LoginLogic : LogicModule
{
    /// <summary>
    /// Flags shared between the login UI and these handlers; this class itself writes only
    /// IsEnterServerFailed, IsNewRoleCreated and IsLoginSuccess.
    /// </summary>
    public bool HasConnectedServer = false;
    public bool IsUIResPrepared = false;
    public bool IsThirdLogouting = false;
    public bool IsEnterServerFailed = false;
    /// <summary>
    /// Backing field for IsResPrepared; OnLoadWorld sets it once PrepareModelResource finishes, so
    /// later world loads skip the model preload.
    /// </summary>
    bool isResPrepared = false;
    public bool InitMainGame = false;
    public bool IsNewRoleCreated = false;
    public bool IsLoginSuccess = false;

    private static LoginLogic s_LoginLogic = null;
    /// <summary>
    /// Replaced as a whole by OnHandleExpandErrorcodeNtf each time the server sends a non-null
    /// table.
    /// </summary>
    public Dictionary<string, string> m_ErrorCodeDic = new Dictionary<string, string>();

    public static LoginLogic loginLogic
    {
        get
        {
            // Created on first access and then reused, so the handlers and the UI read and write
            // the same flags and credentials.
            if (s_LoginLogic == null)
                s_LoginLogic = new LoginLogic();
            return s_LoginLogic;
        }
    }


    public bool IsResPrepared
    {
        get { return isResPrepared; }
        set { isResPrepared = value; }
    }

    string strAccount = string.Empty;
    public string StrAccount
    {
        get { return strAccount; }
        set { strAccount = value; }
    }
    string strPwd = string.Empty;
    public string StrPwd
    {
        get { return strPwd; }
        set { strPwd = value; }
    }

    MMSelfInfo mmUseData = new MMSelfInfo();
    public MMSelfInfo MMUseData
    {
        get { return mmUseData; }
    }

    string year = "1991";
    public string Year
    {
        get { return year; }
        set {year = value; }
    }
    string month = "01";
    public string Month
    {
        get { return month; }
        set { month = value; }
    }
    string day = "01";
    public string Day
    {
        get { return day; }
        set { day = value; }
    }
    public bool IsUseDefaultHeadImg = true;

    public string ZoneName { get; set; }
    public string ServerId { get; set; }

    public string ServerZoneId { get; set; }
    public string PictureServerHostUrl { get; set; }

    StaticDataStorage m_LocationData = null;

    public string m_HeadPicName = string.Empty;
    public PlayerAttrData m_MainPlayerAttr = new PlayerAttrData();

    /// <summary>
    /// Maps each protocol ID to its handler; these handlers run only after this registration.
    /// </summary>
    public override void RegistLogicMsg()
    {
        AttachLogicMsgProcesser((ushort)ProtoID.CMD_LOGIN_ROLE_LOGIN_NTF, OnHandleGetLoginInfoNtf);
        AttachLogicMsgProcesser((ushort)ProtoID.CMD_LOGIN_USERLOGIN_RSP, OnHandleLoginRSP);
        AttachLogicMsgProcesser((ushort)ProtoID.CMD_LOGIN_CREATE_ACCOUNT_RSP, OnHandleCreateAccountRsp);
        AttachLogicMsgProcesser((ushort)ProtoID.CMD_PLAYER_EXPAND_ERRORCODE_NTF, OnHandleExpandErrorcodeNtf);
        AttachLogicMsgProcesser((ushort)ProtoID.CMD_PLAYER_EXPAND_STATIC_DATA_NTF, OnHnandleExpandStaticDataNtf);

        AttachLogicMsgProcesser((ushort)ProtoID.CMD_LOGIN_SELECT_ROLE_RSP, OnHandleSelectRoleRsp);
        AttachLogicMsgProcesser((ushort)ProtoID.CMD_PLAYER_ATTR_CLIENT_NTF, HandlePlayerAttrClientNtf);
        AttachLogicMsgProcesser((ushort)ProtoID.CMD_PLAYER_CHANGE_ATTR_RSP, HandlePlayerChangeAttrRsp);
        AttachLogicMsgProcesser((ushort)ProtoID.CMD_SYNC_SERVER_TIME_NTF, HandleServerTimeNtf);
        AttachLogicMsgProcesser((ushort)ProtoID.CMD_DANCEGROUP_DOODLEACTIVITYDOODLE_COMPLATE_NTF, HandleDoodleDGActivityDoodleComplateNtf);
    }

    /// <summary>
    /// Merges only the attributes the server accepted. A requested key with no entry in dictErrors,
    /// or with ErrorID.Success, is applied; any other code drops it. Example: request {HeadIcon,
    /// Name} with dictErrors {Name: a failure code} merges HeadIcon only.
    /// </summary>
    void HandlePlayerChangeAttrRsp(Protocol protocol)
    {
        PlayerChangeAttrRsp rsp = protocol.GetBody() as PlayerChangeAttrRsp;
        Dictionary<string, object> dict = new Dictionary<string, object>();
        List<string> keys = new List<string>(rsp.req.dictAttrs.Keys);
        for (int i = 0; i < keys.Count; ++i)
        {
            string att = keys[i];
            // The two checks cannot both be true for one key, so dict.Add never sees the same key
            // twice.
            if (!(rsp.dictErrors.ContainsKey(att)))
            {
                dict.Add(att, rsp.req.dictAttrs[att]);
            }

            if (rsp.dictErrors.ContainsKey(att) && rsp.dictErrors[att] == ErrorID.Success)
            {
                dict.Add(att, rsp.req.dictAttrs[att]);
            }
        }
        m_MainPlayerAttr.Merge(dict);
        EventManager.BroadcastL2UEvent("L2U_PlayerAttr_ChangeAttrRsp");

        // The head-icon request ends only when dictErrors has a HeadIcon entry; without one,
        // m_bSetHeadIconing stays true.
        if (rsp.dictErrors.Count > 0 && rsp.dictErrors.ContainsKey(HeadIconKey))
        {
            SetHeadIconDone(rsp.dictErrors[HeadIconKey] == ErrorID.Success);
        }
    }

    void HandleServerTimeNtf(Protocol protocol)
    {
        SyncServerTimeNtf ntf = protocol.GetBody() as SyncServerTimeNtf;
        if (ntf != null)
        {
            // Null-checked because the body is cast with as; a body of another type is ignored.
            ServerTime.Instance.ResetServerTime(ntf.serverTime);
        }
    }

    void HandleDoodleDGActivityDoodleComplateNtf(Protocol protocol)
    {
        DoodleDGActivityDoodleComplateNtf ntf = protocol.GetBody() as DoodleDGActivityDoodleComplateNtf;
        if (ntf != null)
        {
            MyDanceGroupData.s_MyDanceGroupData.HaveDoodleRedPoint = true;
        }
    }

    #region HandlePlayerAttrClientNtf
    void HandlePlayerAttrClientNtf(Protocol protocol)
    {

        PlayerAttrClientNtf ntf = protocol.GetBody() as PlayerAttrClientNtf;
        // Decode fills AttrsDict, so it must run before Merge.
        ntf.Decode();
        m_MainPlayerAttr.Merge(ntf.AttrsDict);
    }

    #endregion

    #region CMD_LOGIN_SELECT_ROLE_RSP
    void OnHandleSelectRoleRsp(Protocol netMsg)
    {
        // The heartbeat starts before the error code is read, so it runs even when role selection
        // fails.
        ClientHeartManager.Instance.Init(true, SystemSetting.HeartRate);

        SelectRoleRsp info = netMsg.GetBody() as SelectRoleRsp;
        if(info.errorCode != ErrorID.Success)
        {
            CommonUI.Instance.TipsBox.ShowOKTipsBox(new TipsBoxContent(SystemTips.GetTipsContent(info.errorCode.ToString()), string.Empty));
        }
    }
    #endregion

    #region CMD_PLAYER_EXPAND_STATIC_DATA_NTF
    /// <summary>
    /// Registers the listed types with DynamicTypeMap first, so they are already there when
    /// ProtoDataLoader.Deserialize reads the payload. Type names that Type.GetType cannot resolve
    /// are skipped without a message.
    /// </summary>
    void OnHnandleExpandStaticDataNtf(Protocol netMsg)
    {
        bool isSystemOnOffType = false;
        PlayerExpandStaticDataNtf info = netMsg.GetBody() as PlayerExpandStaticDataNtf;
        foreach(string typeString in info.listType)
        {
            Type type = Type.GetType(typeString);
            if(type != null)
            {
                // The flag only records that SystemOnOffStaticData was among the listed types;
                // later matches leave it unchanged.
                if(type == typeof(SystemOnOffStaticData) && !isSystemOnOffType)
                {
                    isSystemOnOffType = true;
                }
                DynamicTypeMap.Instance.AddType(type);
            }
        }
        
        try
        {
            Dictionary<string, Dictionary<int, object>> data = ProtoDataLoader.Deserialize(info.data);
            if (data != null && data.Count > 0)
            {
                int changeCount = StaticDataVisitor.Instance.UpdateExpandData(data);
                GlobalFunc.Log("[OnHnandleExpandStaticDataNtf] changeRowCount = " + changeCount);
            }
            // SystemOnOffData is rebuilt even when the payload is empty, but not when Deserialize
            // or UpdateExpandData throws, because the catch skips this block.
            if(isSystemOnOffType)
            {
                SystemOnOffData.InitDate();
                EventManager.BroadcastL2UEvent("L2U_System_PlayerExpandStaticDataNtf");
            }
        }
        catch(Exception e)
        {
            GlobalFunc.LogError("[OnHnandleExpandStaticDataNtf] Exception : " + e.Message);
        }
    }

    #endregion

    #region CMD_PLAYER_EXPAND_ERRORCODE_NTF
    void OnHandleExpandErrorcodeNtf(Protocol netMsg)
    {
        PlayerExpandErrorCodeNtf info = netMsg.GetBody() as PlayerExpandErrorCodeNtf;
        // A null table leaves the previous entries in place; a non-null one replaces them all,
        // even when it is empty.
        if (info.dic_ErrorCode != null)
        {
            m_ErrorCodeDic.Clear();
            foreach (KeyValuePair<string, string> item in info.dic_ErrorCode)
            {
                m_ErrorCodeDic.Add(item.Key, item.Value);
            }
        }
        else
        {
            GlobalFunc.Log("PlayerExpandErrorCodeNtf  info is null");
        }
    }
    #endregion

    #region CMD_LOGIN_USERLOGIN_RSP

    /// <summary>
    /// On success, stores the server time, zone and picture host and saves credentials according to
    /// the remember flags, then chooses between role creation and role selection. On failure, shows
    /// the error and, outside the internal platform, drops the connection.
    /// </summary>
    void OnHandleLoginRSP(Protocol protocol)
    {
        UserLoginRsp rsp = protocol.GetBody() as UserLoginRsp;
        if (rsp.errorCode == ErrorID.Success)
        {
            if (PCommonLogic.PlatformID != EPID.Internal)
            {
                // Outside the internal platform, the selected server ID is passed to the platform
                // layer before anything else.
                PCommonLogic.CallPlatformMethod("setGameServer", new string[] { loginLogic.ServerId });
            }

            ServerTime.Instance.ResetServerTime(rsp.serverTime);
            ServerZoneId = rsp.zoneID.ToString();
            PictureServerHostUrl = rsp.pictureServerHostUrl;
            _RemeberRealAcc();
            ItemBagLogic.Instance.InitDefaultEquip(rsp.dictMaleDefaultCloth, rsp.dictFemaleDefaultCloth);

            // A role ID of zero or less is treated as "no role yet" and the create-role window
            // opens; otherwise the stored role is selected.
            if (rsp.roleID <= 0)
            {
                UIManager.ShowUISync(EWndID.UI_CreateRole, null, EWndID.UI_SelectServer, EWndID.UI_Login);
            }
            else
            {
                SelectRoleReq req = new SelectRoleReq();
                req.roleID = rsp.roleID;
                req.os = PCommonLogic.CurDeviceOS;          
                ClientNet.SendMessage(req);
                // The waiting indicator is keyed to CMD_LOGIN_ROLE_LOGIN_NTF, not to the
                // select-role response, because the login notification is what moves the flow on.
                CommonUI.Instance.NetWaitControl.StartWaiting(ProtoID.CMD_LOGIN_ROLE_LOGIN_NTF);
            }

        }
        else
        {
            EventManager.BroadcastL2UEvent("L2U_Login_UserLoginFailed");
            CommonUI.Instance.TipsBox.ShowOKTipsBox(new TipsBoxContent(SystemTips.GetTipsContent(rsp.errorCode.ToString()), string.Empty));
            EventManager.BroadcastL2UEvent("L2U_Login_HandleLoadingGameObject",false);
            if (PCommonLogic.PlatformID != EPID.Internal)
            {
                // Marks the failure before disconnecting, so code watching the disconnect can tell
                // it came from a failed server entry.
                loginLogic.IsEnterServerFailed = true;
                ClientNet.DisconnectServer();
            }
        }
    }
    #endregion

    #region CMD_LOGIN_ROLE_LOGIN_NTF
    /// <summary>
    /// Applies the role's initial state in a fixed order: settings, buffs, then attributes.
    /// Everything after that depends on m_MainPlayerAttr holding the role's attributes and ID, so
    /// the platform events, data requests and world load all start only when the attribute block is
    /// present.
    /// </summary>
    void OnHandleGetLoginInfoNtf(Protocol protocol)
    {
        RoleLoginNtf ntf = protocol.GetBody() as RoleLoginNtf;
        EventManager.BroadcastL2UEvent("L2U_Login_HandleLoadingGameObject", false);
        if (ntf.errorCode == ErrorID.Success)
        {
            UIManager.HideUI(EWndID.UI_SelectServer);
            // The infos map is read by key for each info type, and each entry is checked with as
            // and a null test before use.
            SystemSettingNtf settingNtf = ntf.infos[EPlayerInfoType.SystemSetting] as SystemSettingNtf;
            if (settingNtf != null)
            {
                ServerSetting.ItemSetting = settingNtf.itemSetting;
                ServerSetting.ChatSetting = settingNtf.chatSetting;
                ServerSetting.CoupleSetting = settingNtf.coupleSetting;
                ServerSetting.SceneSetting = settingNtf.sceneSetting;
                ServerSetting.WishSetting = settingNtf.wishSetting;
                ServerSetting.VipItemSetting = settingNtf.vipItemSetting;
                // A missing switch setting becomes a default SwitchSetting instead of null, so its
                // readers always get an object.
                ServerSetting.SwitchSetting = settingNtf.switchSetting ?? new SwitchSetting();
                ServerSetting.DramaSetting = settingNtf.dramaSetting;
                ServerSetting.LoverDateSetting = settingNtf.activitySetting == null ? null : settingNtf.activitySetting.loverDate;
                // A missing activitySetting leaves the lover-date and indiana settings null. A
                // missing miscSetting sets the disconnect timeout to 120 * 1000 = 120000.
                ServerSetting.IndianaSetting = settingNtf.activitySetting == null ? null : settingNtf.activitySetting.indiana;
                // 初始化心跳检测配置
                AutomaticDisconnectionObj.Instance.InitDisconnectTime(settingNtf.miscSetting == null ? 120 * 1000 : settingNtf.miscSetting.HeartbeatTimeout);
                ServerSetting.LoadADSetting = settingNtf.loadingAD;
            }
            PlayerBuffNtf buffNtf = ntf.infos[EPlayerInfoType.Buff] as PlayerBuffNtf;
            if (buffNtf != null)
            {
                BuffLogic.Instance.DictBuffs = buffNtf.m_dictBuffs;
            }
            PlayerAttrClientNtf attrNtf = ntf.infos[EPlayerInfoType.Attr] as PlayerAttrClientNtf;
            if (attrNtf != null)
            {
                attrNtf.Decode();
                m_MainPlayerAttr.Merge(attrNtf.AttrsDict);
                m_MainPlayerAttr.SetRoleId(ntf.roleId);

                // For a newly created role, the createRole event is reported first, at level 1.
                // The flag is then cleared so it is sent only once, before the enterServer event.
                if (loginLogic.IsNewRoleCreated)
                {
                    SendThirdLoginInfo(m_MainPlayerAttr.RoleId, m_MainPlayerAttr.Name, 1, "createRole", m_MainPlayerAttr.CreateTimeStamp);
                    loginLogic.IsNewRoleCreated = false;
                }

                SendThirdLoginInfo(m_MainPlayerAttr.RoleId, m_MainPlayerAttr.Name, m_MainPlayerAttr.Level, "enterServer", m_MainPlayerAttr.CreateTimeStamp);

                RequestMailData();
                RequestLineData();
                RequestItemBagData();
                RequestFriendData();
                RequestMallData();
                RequsetSignInStateData();
                RequsetVipFairyData();
                RequestMMVipReward();
                RequestAchievementData();
                RequestActivityCenterData();
                RequestDramaData();

                // The world load, the local face cleanup and the head-photo upload are separate
                // coroutines and run at the same time.
                GameMain.maingame.StartCoroutine(OnLoadWorld());
                GameMain.maingame.StartCoroutine(DeleteLocalFaceIcon(m_MainPlayerAttr));
                GameMain.maingame.StartCoroutine(UploadHeadPhoto(m_MainPlayerAttr));
            }
        }
        else
        {
            CommonUI.Instance.TipsBox.ShowOKTipsBox(new TipsBoxContent(SystemTips.GetTipsContent(ntf.errorCode.ToString()), string.Empty));
        }
    }

    /// <summary>
    /// Reloads the world with afterNoviceTeach set, so the tutorial resources are released after
    /// all UI is destroyed.
    /// </summary>
    public void AfterNoviceTeach()
    {
        GameMain.maingame.StartCoroutine(OnLoadWorld(true));
    }

    #endregion

    #region CMD_LOGIN_CREATE_ACCOUNT_RSP

    /// <summary>
    /// A successful response sends the account, password and platform type to the UI; a failure
    /// shows the error and hides the loading object. A body of another type is ignored.
    /// </summary>
    void OnHandleCreateAccountRsp(Protocol protocol)
    {
        CreateAccountRsp rsp = protocol.GetBody() as CreateAccountRsp;
        if (rsp != null)
        {
            if (rsp.errorCode == ErrorID.Success)
            {
                EventManager.BroadcastL2UEvent("L2U_Login_CreateAccountRsp", rsp.req.account, rsp.req.password, rsp.req.platformType);
            }
            else
            {
                CommonUI.Instance.TipsBox.ShowOKTipsBox(new TipsBoxContent(SystemTips.GetTipsContent(rsp.errorCode.ToString()), string.Empty));
                EventManager.BroadcastL2UEvent("L2U_Login_HandleLoadingGameObject", false);
            }
        }
    }

    #endregion

    /// <summary>
    /// Runs the loading stages in order: model preload, main player body, world scene, world UI.
    /// Each stage drives its inner iterator with MoveNext and yields null per step, so every inner
    /// step takes one frame no matter what the inner iterator yields. IsLoginSuccess becomes true
    /// only after every stage has finished.
    /// </summary>
    IEnumerator OnLoadWorld(bool afterNoviceTeach = false)
    {
        CommonUI.Instance.SceneLoadingControl.ShowLoading(true);
        BgMusicManager.Instance.PauseCurMusic();
        GlobalDefine.s_CurPlayerLocation = EPlayerLocation.WORLD;

        IEnumerator itor = null;
        // The preload runs once per session; later calls, such as from AfterNoviceTeach, skip it.
        if (!loginLogic.IsResPrepared)
        {
            itor = PrepareModelResource();
            while (itor.MoveNext())
            {
                yield return null;
            }
            loginLogic.IsResPrepared = true;
        }

        // 1.创建主角对象
        if (GamePlayer.MainPlayer == null)
        {
            // The main player is built only when none exists, so a reload keeps the existing body.
            GamePlayer mainPlayer = GamePlayer.CreatePlayer(m_MainPlayerAttr, true);
            itor = mainPlayer.CreateBody(EGameLayer.Player_SceneBody);
            while (itor.MoveNext())
            {
                yield return null;
            }
        }
        
        // The guide and all UI are torn down before the scene load, so no window from the previous
        // scene survives into the world map.
        CommonUI.Instance.CommonGuide.Free();
        UIManager.DestroyAllUI();
        if (afterNoviceTeach)
        {
            NoviceTeachLogic.Instance.ReleaseRes();
        }
        // 2.加载3D世界
        itor = SceneLoader.LoadStageScene("NewWorldMap");
        while (itor.MoveNext())
        {
            yield return null;
        }

        // The refresh is skipped when the current scene has no WorldScene component.
        WorldScene worldScene = (MSceneBehaviour.Current).GetComponent<WorldScene>();
        if (worldScene != null)
        {
            worldScene.ReFreshBuildingStaus();
        }
        // 3.打开世界UI
        itor = UIManager.ShowUIAsync(EWndID.UI_World);
        while (itor.MoveNext())
        {
            yield return null;
        }

        BgMusicManager.Instance.PlayBgMusic(EBgMusicType.World, 0, true);
        CommonUI.Instance.SceneLoadingControl.ShowLoading(false);

        // These run only after the world UI is shown; they read GamePlayer.MainPlayer, which
        // exists by this point.
        RequestOwnWishData();
        // 开始录制游戏视频
        CommonUI.Instance.CommonRecord.BeginRecord(GamePlayer.MainPlayer.PlayerAttr.AttrData.RoleId.ToString());
        RequestMMVipInfo();
        IsLoginSuccess = true;
    }
    /// <summary>
    /// Loads the default skin, bones, stand animation and an atlas one after another. Each loader
    /// is polled every frame until AssetReady, so the next load starts only after the previous one
    /// is ready.
    /// </summary>
    public IEnumerator PrepareModelResource()
    {
        IEnumerator itor = null;
        SkinLoader skinLoader = SkinLoader.LoadDefaultSkin();
        while (!skinLoader.AssetReady)
        {
            yield return null;
        }
        BoneLoader boneLoader = BoneLoader.LoadBone();
        while (!boneLoader.AssetReady)
        {
            yield return null;
        }
        itor = AnimationLoader.LoadStandAni();
        while (itor.MoveNext())
        {
            yield return null;
        }
        AtlasLoader loader = AtlasLoader.LoadAtlas("biaoqing");
        while (!loader.AssetReady)
        {
            yield return null;
        }
    }

    /// <summary>
    /// If either remember option is set and both the account and the password are non-empty, the
    /// account is saved, and the password only when remember-password is set. Example: account on,
    /// password off saves Account and an empty AccountPwd. If neither option is set, the in-memory
    /// credentials are cleared. If only one of them is empty, nothing changes.
    /// </summary>
    void _RemeberRealAcc()
    {
        if (PlayerSetting.RemeberPwd || PlayerSetting.RemeberAccount)
        {
            // 记住密码时，记住真实账号
            if (StrAccount.Length > 0 && StrPwd.Length > 0)
            {
                PlayerSetting.Account = strAccount;
                PlayerSetting.AccountPwd = PlayerSetting.RemeberPwd ? StrPwd : string.Empty;
            }
        }
        else
            StrAccount = StrPwd = string.Empty;
    }

    /// <summary>
    /// Holds the typed credentials on the singleton until a successful login response hands them to
    /// _RemeberRealAcc.
    /// </summary>
    public void RemeberTempAcc(string account, string password)
    {
        loginLogic.StrAccount = account;
        loginLogic.StrPwd = password;
    }

    void RequestLineData()
    {
        PlayerGetLineListReq req = new PlayerGetLineListReq();
        ClientNet.SendMessage(req);
    }

    void RequestMailData()
    {
        GetRoleMailListReq req = new GetRoleMailListReq();
        ClientNet.SendMessage(req);
    }

    void RequestItemBagData()
    {
        ItemListReq req = new ItemListReq();
        req.col = -1;
        ClientNet.SendMessage(req);
    }

    void RequestMallData()
    {
        MallLogic.Instance.LoadMallData();
    }

    void RequsetSignInStateData()
    {
        GetSignInStateReq req = new GetSignInStateReq();
        ClientNet.SendMessage(req);
    }

    void RequsetVipFairyData()
    {
        PlayerGetSpecialFairyReq req = new PlayerGetSpecialFairyReq();
        ClientNet.SendMessage(req);
    }

    public void RequestMMVipReward()
    {
        if (PCommonLogic.PlatformID == EPID.MOMO)
        {
            GetMomoMemberStateReq req = new GetMomoMemberStateReq();
            ClientNet.SendMessage(req);
         }
    }

    void RequestAchievementData()
    {
        AchievementListReq req = new AchievementListReq();
        ClientNet.SendMessage(req);
    }

    void RequestDramaData()
    {
        ClientNet.SendMessage(new DramaQuestListReq { });
        ClientNet.SendMessage(new PlayerStageInfoReq { });
    }

    public void RequestMMVipInfo()
    {
        if (PCommonLogic.PlatformID == EPID.MOMO)
        {
            PCommonLogic.GetSelfMMInfo();
        }
    }

    /// <summary>
    /// Friend and blacklist data are loaded only if not loaded already, so logging in again does
    /// not request them twice.
    /// </summary>
    void RequestFriendData()
    {
        if (!FriendLogic.Instance.HasInitFriendData)
        {
            FriendLogic.Instance.LoadFriendData();
        }
        if (!FriendLogic.Instance.HasInitBlackData)
        {
            FriendLogic.Instance.LoadBlackData();
        }
    }

    void RequestOwnWishData()
    {
        // Asks for the player's own wish data only once per session, using the main player's role
        // ID.
        if (!WishLogic.wishLogic.HasInitOwnWishData)
        {
            WishLogic.wishLogic.RequestOwnWishData(GamePlayer.MainPlayer.PlayerAttr.AttrData.RoleId);
        }
    }

    private const string HeadIconKey = "HeadIcon";
    public bool m_bSetHeadIconSuccess = false;
    public bool m_bSetHeadIconing = false;
    /// <summary>
    /// Marks a head-icon change as in progress and clears the last result.
    /// HandlePlayerChangeAttrRsp completes it through SetHeadIconDone.
    /// </summary>
    public void SetHeadIcon(string val)
    {
        m_bSetHeadIconing = true;
        m_bSetHeadIconSuccess = false;
        Dictionary<string, string> dict = new Dictionary<string, string>() 
        {
            {HeadIconKey, val}
        };

        PlayerChangeAttrReq req = new PlayerChangeAttrReq();     // 设置头像请求
        req.dictAttrs = dict;

        ClientNet.SendMessage(req);
    }

    void SetHeadIconDone(bool success)
    {
        m_bSetHeadIconSuccess = success;
        m_bSetHeadIconing = false;
    }

    public void GetOSSToken()
    {
        GameMain.maingame.StartCoroutine(GetOSSTokenItor());
    }

    /// <summary>
    /// Fetches the STS token only when a main player exists, and keeps StSToken.s_IsLoading true
    /// while the fetch runs.
    /// </summary>
    IEnumerator GetOSSTokenItor()
    {
        if (GamePlayer.MainPlayer != null)
        {
            StSToken.s_IsLoading = true;
            PlayerAttrData data = GamePlayer.MainPlayer.PlayerAttr.AttrData;
            OSSPhotoLoader ossTokenLoader = OSSPhotoLoader.GetStsTokenLoader(data.RoleId, loginLogic.ServerZoneId, data.AuthSessionId);
            IEnumerator itor = ossTokenLoader.GetStsToken();
            while (itor.MoveNext())
            {
                yield return null;
            }
            StSToken.s_IsLoading = false;
        }
    }

    /// <summary>
    /// Always fetches an STS token first. It uploads the local big face photo only for a custom
    /// head image and a NormalUser account, and only if that file exists locally. Then it waits for
    /// the main player before telling the UI the face image changed.
    /// </summary>
    IEnumerator UploadHeadPhoto(PlayerAttrData data)
    {
        OSSPhotoLoader ossTokenLoader = OSSPhotoLoader.GetStsTokenLoader(data.RoleId, loginLogic.ServerZoneId, data.AuthSessionId);
        IEnumerator itor = ossTokenLoader.GetStsToken();
        while (itor.MoveNext())
        {
            yield return null;
        }

        if (!loginLogic.IsUseDefaultHeadImg 
            && loginLogic.MMUseData.UserType == EMMUserType.NormalUser)
        {
            string fileDirPath = GlobalDefine.AppDir + GlobalDefine.s_PhotoFaceMidDir;


            if (PhotoFtpLoader.JudgeHasTextureLocal(m_HeadPicName, fileDirPath, EPhotoSize.Big))
            {

                PhotoFtpLoader photoFtpLoader = PhotoFtpLoader.LoadPhoto(m_HeadPicName, fileDirPath, EPhotoSize.Big);
                itor = photoFtpLoader.LoadTextureLocal();
                while (itor.MoveNext())
                {
                    yield return null;
                }

                byte[] bytes = photoFtpLoader.m_PhotoInfo.Bytes;
                // The upload name comes from the photo bytes, the role ID and the face type.
                string photoName = PhotoInfo.CreatePhotoName(bytes, data.RoleId, EPhotoType.Face);
                OSSPhotoLoader uploadloader = OSSPhotoLoader.UploadPhoto(photoName, loginLogic.ServerZoneId);

                itor = uploadloader.UploadPhoto(bytes, EPhotoType.Face, data.RoleId);
                while (itor.MoveNext())
                {
                    yield return null;
                }

                photoFtpLoader.RelaseLoader();
                uploadloader.RelaseLoader();

                // Builds the same local path the loader read. Example: name "abc" gives
                // fileDirPath + "/abc_Big" + PHOTO_EXTENSION, since the enum prints as its name.
                string filePath = fileDirPath + @"/" + m_HeadPicName + "_" + EPhotoSize.Big + GlobalDefine.PHOTO_EXTENSION;
                // The local copy is deleted only when the upload succeeded and the file still
                // exists.
                if (uploadloader.m_Sucessed && System.IO.File.Exists(filePath))
                {
                    System.IO.File.Delete(filePath);
                }
            }
        }

        // This loop also covers entry paths where the main player body is not built yet, so the
        // broadcast never happens before the player exists.
        while (GamePlayer.MainPlayer == null)
        {
            yield return null;
        }

        EventManager.BroadcastU2UEvent("U2U_Role_ChangeFaceImage");
    }

    /// <summary>
    /// Uses the avatar name from the attributes. If it is empty, asks the photo service for the
    /// role's face list and takes the first entry. The cached local texture under that name is
    /// deleted, and nothing happens when no name is found.
    /// </summary>
    IEnumerator DeleteLocalFaceIcon(PlayerAttrData data)
    {
        string photoName = data.Avatar;
        if (string.IsNullOrEmpty(photoName))
        {
            OSSPhotoLoader getPhotoLoader = OSSPhotoLoader.GetPhotoList(data.RoleId, EPhotoType.Face, loginLogic.ServerZoneId);
            IEnumerator itor = getPhotoLoader.GetPhotoList();
            while (itor.MoveNext())
            {
                yield return null;
            }
            if (getPhotoLoader.m_Sucessed && getPhotoLoader.m_PhotoListResult.PictureCount > 0)
            {
                photoName = getPhotoLoader.m_PhotoListResult.pictureNameList[0];
            }
            getPhotoLoader.RelaseLoader();
        }

        if (!string.IsNullOrEmpty(photoName))
        {
            string savePathDir = GlobalDefine.AppDir + GlobalDefine.s_PhotoFaceMidDir;
            PhotoFtpLoader.DeleteLocalTexture(photoName, savePathDir);
        }
    }

    void RequestActivityCenterData()
    {
        ActivityLogic.Instance.SendPlayerActivityGetListReq();
    }

    // 第三方登陆相关
    #region 第三方登陆相关
    public void SendThirdLoginInfo(ulong roleId, string roleName, int roleLevel, string eventId, DateTime roleCreateTime)
    {
        if (PCommonLogic.PlatformID != EPID.Internal)
        {
            Dictionary<string, string> dic = new Dictionary<string, string>();

            dic.Add("roleId", roleId.ToString());
            dic.Add("roleName", roleName);
            // Levels at or below 1 are sent as "1". Example: 0 becomes "1", 5 becomes "5".
            dic.Add("roleLevel", roleLevel <= 1 ? "1" : roleLevel.ToString());
            dic.Add("zoneId", ServerZoneId);
            dic.Add("zoneName", ZoneName);
            dic.Add("_id", eventId);
            dic.Add("roleCTime", HttpExtensions.ConvertDateTimeInt(roleCreateTime).ToString());
            // The platform ID is sent as its numeric value, cast to short and turned into a
            // string.
            dic.Add("pid", (short)PCommonLogic.PlatformID + "");
            dic.Add("balance", "0");//最后传0
            dic.Add("vip", "1");

            dic.Add("partyName", SystemTips.GetTipsContent("Login_NoGangs"));
            GlobalFunc.Log("setExtendData:" + MiniJsonExtensions.toJson(dic));
            // The platform receives the whole dictionary as one JSON string argument.
            PCommonLogic.CallPlatformMethod("setExtendData", new string[] { MiniJsonExtensions.toJson(dic) });
        }
    }

    #endregion
    // 第三方登陆相关

    public string GetLocationNameById(int locationId)
    {
        // Returns an empty string when no LocationStaticData row has this ID.
        LocationStaticData data = StaticDataVisitor.Instance.GetDataById<LocationStaticData>(locationId);
        return data == null ? string.Empty : data.Name;
    }

    public PPhoneInfo PhoneInfo
    {
        get
        {
            // Fetched once on first access. On the internal platform it is never fetched and stays
            // null.
            if (m_PhoneInfo == null && PCommonLogic.PlatformID != EPID.Internal)
            {
                m_PhoneInfo = PLoginLogic.GetPhotoInfo();
            }
            return m_PhoneInfo;
        }
    }
    PPhoneInfo m_PhoneInfo = null;	

    /// <summary>
    /// Parses the user info into mmUseData. If the main player exists, it copies the membership
    /// onto the attributes and reports the member type to the server, with the VIP level cast
    /// directly to EMomoMemberType. The UI event is always broadcast, even when no player exists
    /// yet.
    /// </summary>
    public void OnGetMMUserInfo(string userInfo)
    {
        mmUseData.Serialize(userInfo);

        if (GamePlayer.MainPlayer != null)
        {
            GamePlayer.MainPlayer.PlayerAttr.AttrData.IsMomoMember = mmUseData.IsMMVIP;
            GamePlayer.MainPlayer.PlayerAttr.AttrData.MomoMemberLevel = mmUseData.MMVIPLevel;

            MomoMemberStateNtf ntf = new MomoMemberStateNtf();

            if (mmUseData.IsMMVIP)
            {
                ntf.memberType = (EMomoMemberType)mmUseData.MMVIPLevel;
            }
            else
            {
                ntf.memberType = EMomoMemberType.Non;
            }

            ClientNet.SendMessage(ntf);
        }

        EventManager.BroadcastP2UEvent("P2U_GetSelfMMInfo");
    }

    /// <summary>
    /// Resets the credentials, the MMSelfInfo and the birthday strings to their initial values. The
    /// flags, the zone fields and m_MainPlayerAttr are not reset.
    /// </summary>
    public override void ClearLogicData()
    {
        strAccount = string.Empty;
        strPwd = string.Empty;
        mmUseData = new MMSelfInfo();

        year = "1991";
        month = "01";
        day = "01";
    }
}

/*
 * Drives the client from startup through login, disconnection and restart on one persistent
 * object. StartGame records the singleton and starts OnShowSelectServer, which prepares UI
 * resources, shows server selection, and then either shows the third-party buttons or asks the
 * platform to log in. Update handles one network message per frame, and a successful connect leads
 * to PrepareLogin, which loads static data once and sends the login request. An unexpected
 * disconnect freezes time and offers LogoutGame, whose ReStartGame clears state, loads an empty
 * scene and reruns OnShowSelectServer. LoginLogic flags and m_AccountData carry state across these
 * runs.
 */
using UnityEngine;
using System.Collections;
using StaticData;
using Protocols;

public class GameMain : MonoBehaviour
{
    /// <summary>
    /// StartGame keeps this canvas across scene loads. OnShowSelectServer hides it once server
    /// selection is up, and ReStartGame shows it again.
    /// </summary>
    [SerializeField]
    private Canvas m_StartBGCanvas;

    public Transform m_TLRecttPoint;
    public Transform m_BRRecttPoint;

    /// <summary>
    /// Null until StartGame runs, so maingame and the music update in Update are unavailable before
    /// then.
    /// </summary>
    private static GameMain s_MainGame = null;      //游戏主类
    public static GameMain maingame
    {
        get { return s_MainGame; }
    }

    //调试窗口
    private DebugPanel m_DebugPanel = null;
    public DebugPanel DebugPanel
    {
        get { return m_DebugPanel; }
    }

    //登录信息
    public Hashtable m_AccountData = null;
    /// <summary>
    /// Joined with the account fields as the first entries of the comma-separated token built in
    /// PrepareLogin.
    /// </summary>
    public string m_AppID = "YOUR_APP_ID";
    public string m_AppSecret = "YOUR_APP_SECRET";
    /// <summary>
    /// Filled from the userid and vtoken entries of m_AccountData when PrepareLogin builds a
    /// request.
    /// </summary>
    public string m_UserId = string.Empty;
    public string m_Vtoken = string.Empty;

    /// <summary>
    /// Seconds until the OSS token may be requested again. It starts at 0, so the first eligible
    /// frame can request at once.
    /// </summary>
    float intervalTime;

    //------------------------------------------------------------------------
    void Awake()
    {
        PT_ThirdNoticer.InitThirdNoticer();
        // ReStartGame calls InitMessageCallBack again, because the unexpected-disconnect path
        // removes all message callbacks.
        PCommonLogic.InitMessageCallBack();
    }

    void StartIOS(string str)
    {
        StartGame(str);
    }

    void StartGame(string platfrom)
    {
        s_MainGame = this;
        GameObject.DontDestroyOnLoad(gameObject);
        // Both objects survive the EmptyScene load in ReStartGame, so the same main object and
        // background serve every restart.
        GameObject.DontDestroyOnLoad(m_StartBGCanvas);
        
        SystemTipsMgr.LoadSysTip();

        // Adds the debug panel and opens the log file before the logging that follows.
        RedirectionLog();

        GlobalFunc.Log(ProtoIDReserve.CMD_SERVER_CONNECTED.Name);
        // The platform string is stored before PlatformID is read and logged.
        PCommonLogic.StrPlatform = platfrom;
        GlobalFunc.Log("Login:====PlatformID=" + PCommonLogic.PlatformID);

        StartCoroutine(OnShowSelectServer());
    }

    void Update()
    {
        // GetMessage is called once here, so at most one network message is handled per frame.
        ProcessNetMsg();
        ClientHeartManager.Instance.UpdateHeart();

        if (maingame != null)
            BgMusicManager.Instance.Update();

        // Refreshes the OSS token only when the last fetch succeeded and no fetch is running.
        // Example: with 500 s left and intervalTime at 0, the first frame drops intervalTime below
        // 0 and sends a request. The next request cannot come for 300 s, even while under 600 s
        // remain.
        if (OSSPhotoLoader.stsToken.errorCode == 0 && !StSToken.s_IsLoading)
        {
            double surplus_seconds = (OSSPhotoLoader.stsToken.ExpriationTime - ServerTime.Instance.CurServerTime).TotalSeconds;
            intervalTime -= Time.deltaTime;
            if (surplus_seconds < 600d && intervalTime < 0)
            {
                intervalTime = 300f;
                LoginLogic.loginLogic.GetOSSToken();
            }
        }

        if (PCommonLogic.PlatformID == EPID.Y2)
        {
            // GetKeyDown is true only on the frame the key goes down, so one press logs out once.
            if (Input.GetKeyDown(KeyCode.Escape))
            {
                PCommonLogic.CallPlatformMethod("logout");
            }
        }

        // Counts down by frame time while positive. The last step can leave it slightly below
        // zero, e.g. 0.01 - 0.016 = -0.006.
        if(DramaLogic.Instance.m_RushCountdownS > 0f)
            DramaLogic.Instance.m_RushCountdownS -= Time.deltaTime;
    }

    //初始化游戏
    void InitMainGame()
    {
        SystemTipsMgr.LoadLoadingTip();
        SystemTipsMgr.LoadInformationTip();
        SystemTipsMgr.LoadSysIntroTip();
        SystemTipsMgr.LoadMultiLanguagesTip();

        // The log callback is handed to StaticDataVisitor before any LoadStaticBytes call. Each
        // call names one bytes file and the types to read from it.
        StaticDataVisitor.Instance.Init(new WriteLogDelegate(WriteLogDelegate));
        GlobalFunc.LoadStaticBytes("item.bytes", typeof(ItemStaticData), typeof(AccessoryAnimaStaticData), typeof(SpecialItemResStaticData),typeof(ItemAutoDownloadStaticData),typeof(HandEffectStaticData));
        GlobalFunc.LoadStaticBytes("location.bytes", typeof(LocationStaticData));
        GlobalFunc.LoadStaticBytes("level.bytes", typeof(LevelStaticData),typeof(LevelUpRewardConf));
        GlobalFunc.LoadStaticBytes("music.bytes", typeof(MusicStaticData));
        // Called only after music.bytes is loaded. Likewise InitDate comes after
        // systemonoff.bytes, InitDramaStaticData after drama.bytes, and InitSceneData after
        // scene.bytes; keep each after its file when reordering.
        MusicData.GenerateMusicRankdomList();
        GlobalFunc.LoadStaticBytes("buff.bytes", typeof(BuffStaticData));
        GlobalFunc.LoadStaticBytes("totalonlinegift.bytes", typeof(TotalOnlineGiftConf));

        GlobalFunc.LoadStaticBytes("consumptionrecommendconf.bytes", typeof(ConsumptionRecommendConf));

        GlobalFunc.LoadStaticBytes("shoppingstreet.bytes", typeof(ShoppingStreetConf));
        GlobalFunc.LoadStaticBytes("chat.bytes", typeof(ChatEmotionStaticData), typeof(NormalChatStaticData));
        GlobalFunc.LoadStaticBytes("rolename.bytes", typeof(FamilyName), typeof(MaleName), typeof(FemaleName), typeof(SymbolName));
        GlobalFunc.LoadStaticBytes("social.bytes", typeof(SocialCallStaticData), typeof(SocialCallRelationStaticData));
        GlobalFunc.LoadStaticBytes("vip.bytes", typeof(VIPStaticData), typeof(SpecialFairy));
        GlobalFunc.LoadStaticBytes("recharge.bytes", typeof(RechargeStaticData)); 
        GlobalFunc.LoadStaticBytes("quickbuygoods.bytes", typeof(QuickGoods));

        GlobalFunc.LoadStaticBytes("guildbossbossrewardconf.bytes", typeof(GuildBossBossRewardConf));
        GlobalFunc.LoadStaticBytes("guildbossbuyfighttimesconf.bytes", typeof(GuildBossBuyFightTimesConf));
        GlobalFunc.LoadStaticBytes("guildbossfightphaseconf.bytes", typeof(GuildBossFightPhaseConf));
        GlobalFunc.LoadStaticBytes("guildbossfragmentexchangedconf.bytes", typeof(GuildBossFragmentExchangedConf));
        GlobalFunc.LoadStaticBytes("guildbossgroupscountconf.bytes", typeof(GuildBossGroupScountConf));
        GlobalFunc.LoadStaticBytes("guildbossplayerscountlevelconf.bytes", typeof(GuildBossPlayerScountLevelConf));
        GlobalFunc.LoadStaticBytes("guildbossplayerscountrewardconf.bytes", typeof(GuildBossPlayerScountRewardConf));
        GlobalFunc.LoadStaticBytes("guildbossscountphaseconf.bytes", typeof(GuildBossScountPhaseConf));
        GlobalFunc.LoadStaticBytes("guildbossstageconf.bytes", typeof(GuildBossStageConf));
        GlobalFunc.LoadStaticBytes("guildbossstagedamagerewardconf.bytes", typeof(GuildBossStageDamageRewardConf));
        GlobalFunc.LoadStaticBytes("guildbossselectphaseconf.bytes", typeof(GuildBossSelectPhaseConf));

        GlobalFunc.LoadStaticBytes("bossmodedifficultyconf.bytes", typeof(BossModeDifficultyConf));

        GlobalFunc.LoadStaticBytes("sevendaycrazygoods.bytes", typeof(SevenDayCrazyGoods));
        GlobalFunc.LoadStaticBytes("exhibitsysmodule.bytes", typeof(CostumeOrnament), typeof(Boutique));
        GlobalFunc.LoadStaticBytes("medalconf.bytes", typeof(MedalConf));

        GlobalFunc.LoadStaticBytes("achievemententry.bytes", typeof(AchievementEntry));

        GlobalFunc.LoadStaticBytes("wedding.bytes", typeof(WeddingRedEnvelopeStaticData), typeof(WeddingBlessingStaticData), typeof(XinDongLoudSpeakerStaticData));

        GlobalFunc.LoadStaticBytes("dancemodulestaticdata.bytes", typeof(DanceModuleData));

        GlobalFunc.LoadStaticBytes("produceitemconf.bytes", typeof(ProduceItemConf));
        GlobalFunc.LoadStaticBytes("producetypeconf.bytes", typeof(ProduceTypeConf));

        GlobalFunc.LoadStaticBytes("jewelconf.bytes", typeof(JewelConf));

        GlobalFunc.LoadStaticBytes("oppocheatstaticdata.bytes", typeof(OppoCheatStaticData));

        GlobalFunc.LoadStaticBytes("loverdate.bytes", typeof(LoverDateQuestConf), typeof(LoverDateExchangeConf), typeof(LoverDateSuitConf));

        GlobalFunc.LoadStaticBytes("privilege.bytes", typeof(VipPrivilegeConf));
        GlobalFunc.LoadStaticBytes("jeweldropconf.bytes", typeof(JewelDropConf));
        GlobalFunc.LoadStaticBytes("halosgorgeousconf.bytes", typeof(HalosGorgeousConf));
        GlobalFunc.LoadStaticBytes("brushesdropconf.bytes", typeof(BrushesDropConf));

        GlobalFunc.LoadStaticBytes("systemonoff.bytes", typeof(SystemOnOffStaticData));
        SystemOnOffData.InitDate();

        BuildData.Instance.LoadHalosData();

        GlobalFunc.LoadStaticBytes("drama.bytes", typeof(DramaStageEntry), typeof(DramaCampEntry), typeof(DramaEntry), typeof(DramaQuestEntry), typeof(DramaBuyThewTimesEntry),
            typeof(DramaBossConf), typeof(DramaDialoguesConf), typeof(DramaStarEntry), typeof(DramaFriendShipLevelEntry));
        DramaLogic.Instance.InitDramaStaticData();

        DramaQuestLogic.Instance.InitDramaQuestStaticData();

        GlobalFunc.LoadStaticBytes("scene.bytes", typeof(SceneStaticData));
        SceneLogic.Instance.InitSceneData();

        GlobalFunc.LoadStaticBytes("indiana.bytes", typeof(IndianaItemEntry), typeof(IndianaProbalilityRevise));

        // InitMainGame runs once per process, so these directories are handled only on the first
        // successful connect. The second argument is true only for the strange-face directory.
        PhotoFtpLoader.ReleasePhotoDir(GlobalDefine.AppDir + GlobalDefine.s_PhotoStrangeFaceMidDir, true);
        PhotoFtpLoader.ReleasePhotoDir(GlobalDefine.AppDir + GlobalDefine.s_PhotoFaceMidDir, false);
        PhotoFtpLoader.ReleasePhotoDir(GlobalDefine.AppDir + GlobalDefine.s_PhotoProfileDir, false);
        PhotoFtpLoader.ReleasePhotoDir(GlobalDefine.AppDir + GlobalDefine.s_StrangePhotoWallDir, false);
        PhotoFtpLoader.ReleasePhotoDir(GlobalDefine.AppDir + GlobalDefine.s_PhotoFaceMidDir, false);
        PhotoFtpLoader.ReleasePhotoDir(GlobalDefine.AppDir + GlobalDefine.s_PersonalPhotoWallDir, false);
    }

    void WriteLogDelegate(string format, params object[] args)
    {

    }

    void ProcessNetMsg()
    {
        Protocol protocol = ClientNet.GetMessage();
        if (protocol != null)
        {
            // Connection-state messages are handled here first and are still dispatched below like
            // any other message.
            if (protocol.GetID() == ProtoIDReserve.CMD_SERVER_CONNECTED)
            {
                // The cast throws if the body is not a ServerConnected.
                ServerConnected serverConnected = (ServerConnected)protocol.GetBody();
                OnServerConnected(serverConnected.success);
            }
            else if (protocol.GetID() == ProtoIDReserve.CMD_SERVER_DISCONNECTED)
            {
                OnServerDisconnected();
            }

            // A null body is logged as an error, but the protocol is still dispatched.
            if (protocol.GetBody() != null)
                GlobalFunc.Log(System.DateTime.Now + "------Recv------" + protocol.GetBody().GetType());
            else
                GlobalFunc.LogError("netProtocol error: " + protocol.GetID());

            NetMsgDispatcher.DispatchNetMsg(protocol);
        }
    }

    //连接服务器
    void OnServerConnected(bool bConnected)
    {
        // Only a successful connect moves on to PrepareLogin. A failure clears the flag, hides the
        // loading object and shows an OK box.
        if (bConnected)
        {
            LoginLogic.loginLogic.HasConnectedServer = true;
            PrepareLogin();
        }
        else
        {
            LoginLogic.loginLogic.HasConnectedServer = false;
            // Broadcast with false to any listener of the loading object; no listener is required.
            EventManager.BroadcastL2UEvent<bool>("L2U_Login_HandleLoadingGameObject", false, MessengerMode.DONT_REQUIRE_LISTENER);

            CommonUI.Instance.TipsBox.ShowOKTipsBox(new TipsBoxContent(SystemTips.GetTipsContent("Error_ServerDisconnected"), string.Empty, null), null, false);
            GlobalFunc.LogError("========= server connect failed =========");
        }
    }

    public void LogoutGame()
    {
        // Undoes the timeScale of 0 set by OnServerDisconnected before the restart runs.
        Time.timeScale = 1f;
        // Stops coroutines on this object and on UIManager, so an earlier OnShowSelectServer or UI
        // load does not keep running while ReStartGame clears state.
        StopAllCoroutines();
        UIManager.uimanager.StopAllCoroutines();
        StartCoroutine(ReStartGame());
    }

    IEnumerator ReStartGame()
    {
        if (m_StartBGCanvas != null)
        {
            m_StartBGCanvas.gameObject.SetActive(true);
        }

        // Re-registers the message callbacks that RemoveThirdListerner cleared on an unexpected
        // disconnect.
        PCommonLogic.InitMessageCallBack();

        // m_AccountData is not cleared in ReStartGame, so an earlier third-party login is reused.
        if (m_AccountData != null)
        {
            EventManager.BroadcastU2UEvent<bool>("U2U_Third_ShowSelectServerBtns", true, MessengerMode.DONT_REQUIRE_LISTENER);
        }

        CommonUI.Instance.SceneLoadingControl.ShowLoading(false);

        // Logic state is reset before the UI, data and player objects are cleared.
        LogicManager.logicmanager.OnPlayerLogout();

        BgMusicManager.Instance.ClearData();
        CommonUI.Instance.AllFree();
        UIManager.DestroyAllUI();
        UIManager.uimanager.ClearRelation();
        CommonUI.Instance.ClearUIDatas();
        GuideData.Instance.ClearData();
        OSSPhotoLoader.s_MyHeadStr = null;

        if (GamePlayer.MainPlayer != null)
            MonoBehaviour.Destroy(GamePlayer.MainPlayer.gameObject);

        //load login scene
        AsyncOperation asyncOp = Application.LoadLevelAsync("EmptyScene");
        // Polls once per frame until EmptyScene finishes. Objects kept by DontDestroyOnLoad,
        // including this one, survive the switch.
        if (asyncOp != null)
        {
            while (asyncOp.isDone == false)
                yield return null;
        }
        else
            GlobalFunc.LogError("Empty scene load error");

        LogicManager.logicmanager.ReAwake();

        // IsUIResPrepared and InitMainGame stay true, so this run skips PrepareUIResource and a
        // later connect skips InitMainGame.
        StartCoroutine(OnShowSelectServer());
    }

    //和服务器断开连接
    void OnServerDisconnected()
    {
        CommonUI.Instance.NetWaitControl.StopWaiting();
        CommonUI.Instance.LoadingControl.HideViolently();

        LoginLogic.loginLogic.HasConnectedServer = false;
        // The two flags mark expected disconnects. Each is reset after one use, so the next
        // disconnect is judged fresh. Only the final branch treats the disconnect as a network
        // failure.
        if (LoginLogic.loginLogic.IsThirdLogouting)
        {
            GlobalFunc.LogError("========= logout =========");
            LoginLogic.loginLogic.IsThirdLogouting = false;
        }
		else if (LoginLogic.loginLogic.IsEnterServerFailed)
		{
			LoginLogic.loginLogic.IsEnterServerFailed = false;
		}
        else
        {
            GlobalFunc.LogError("========= server disconnect =========");
            // Freezes game time until the exit box's callback, LogoutGame, sets it back to 1.
            Time.timeScale = 0f;
            ClientHeartManager.Instance.StopHeart();
            BgMusicManager.Instance.ClearData();
            MatchLogic.matchlogic.ReleaseMatchMusic();
            RemoveThirdListerner();
            CommonUI.Instance.GameExitControl.ShowYesBox(SystemTips.GetTipsContent("NetworkAnomaly"), new GameExitControl.GameExitCB(LogoutGame));
        }

        // Runs in every branch, after the waiting and loading UI were already stopped above.
        EventManager.BroadcastL2UEvent<bool>("L2U_Login_HandleLoadingGameObject", false, MessengerMode.DONT_REQUIRE_LISTENER);
    }

    //移除易接平台的回调函数
    void RemoveThirdListerner()
    {
        PCommonLogic.RemoveAllMessageCallback();
    }

    void LogHandler(string strLogInfo, string stackTrace, LogType eLogType)
    {
        if (m_DebugPanel != null)
        {
            // Only Log and Warning entries reach the debug panel. Errors, asserts and exceptions
            // go only to the log file.
            if (eLogType == LogType.Log || eLogType == LogType.Warning)
            {
                m_DebugPanel.ReceiveLog(strLogInfo);
            }
        }

        LogFileHandler.RecordLog(strLogInfo, stackTrace, eLogType);
    }

    //准备登录
    void PrepareLogin()
    {
        // The flag keeps static data from being reloaded on later connects within the same
        // process.
        if (!LoginLogic.loginLogic.InitMainGame)
        {
            InitMainGame();
            LoginLogic.loginLogic.InitMainGame = true;
        }

        // The internal platform only shows the login window. No login request is built or sent
        // here.
        if (PCommonLogic.PlatformID == EPID.Internal)
        {
            UIManager.ShowUISync(EWndID.UI_Login, null, EWndID.UI_SelectServer);
        }
        else
        {
            PPhoneInfo phoneInfo = LoginLogic.loginLogic.PhoneInfo;
            if (m_AccountData != null)
            {
                string strPuid = string.Empty;
                string strVtoken = string.Empty;
                string strGameID = string.Empty;
                string strSessionId = string.Empty;
                string strKeyMd5 = string.Empty;
                // Absent keys leave empty strings. A present but non-string value becomes null
                // through as.
                if (m_AccountData.ContainsKey("userid"))
                {
                    strPuid = m_AccountData["userid"] as string;
                    m_UserId = strPuid;
                }
                if (m_AccountData.ContainsKey("vtoken"))
                {
                    strVtoken = m_AccountData["vtoken"] as string;
                    m_Vtoken = strVtoken;
                }
                if (m_AccountData.ContainsKey("gameid"))
                {
                    strGameID = m_AccountData["gameid"] as string;
                }
                if (m_AccountData.ContainsKey("sessionid"))
                {
                    strSessionId = m_AccountData["sessionid"] as string;
                }
                // keymd5 is read only on TW; on MOMO it stays empty.
                if (PCommonLogic.PlatformID == EPID.TW && m_AccountData.ContainsKey("keymd5"))
                {
                    strKeyMd5 = m_AccountData["keymd5"] as string;
                }

                UserLoginReq msg = new UserLoginReq();

                msg.platformType = (ushort)PCommonLogic.PlatformID;
                msg.os = PCommonLogic.CurDeviceOS;
                msg.puid = strPuid;
                msg.ChannelName = phoneInfo != null ? phoneInfo.ChannelName : string.Empty;
                UnityEngine.Debug.LogError(msg.ChannelName);
                msg.PhoneModelName = phoneInfo != null ? phoneInfo.PhoneModelName : string.Empty;

                // Example: on MOMO, vtoken "v", userid "u" and sessionid "s" give
                // m_AppID,m_AppSecret,v,u,s with an empty last field. Other platforms send four
                // fields ending in gameid.
                if (PCommonLogic.PlatformID == EPID.MOMO || PCommonLogic.PlatformID == EPID.TW)
                {
                    msg.token = m_AppID + "," + m_AppSecret + "," + strVtoken + "," + strPuid + "," + strSessionId + "," + strKeyMd5;
                }
                else
                {
                    msg.token = m_AppID + "," + m_AppSecret + "," + strVtoken + "," + strGameID;
                }
                ClientNet.SendMessage(msg);
                // StartWaiting is keyed to the login response ID. SendEnterWorldMessage follows
                // right away without waiting for that response.
                CommonUI.Instance.NetWaitControl.StartWaiting(ProtoID.CMD_LOGIN_USERLOGIN_RSP);

                PCommonLogic.SendEnterWorldMessage();
            }
            else
            {
                // With no account data, no request is sent and the wait UI is not started.
                GlobalFunc.LogError("m_AccountData is null");
            }
        }
    }

    void OnApplicationQuit()
    {
        // Sent before the disconnect, so it can still go out over the open connection.
        PCommonLogic.SendExitWorldMessage();

        ClientNet.DisconnectServer();
    }

    void RedirectionLog()
    {
        // Without ShowPanel, m_DebugPanel stays null; LogHandler checks for that, and the
        // DebugPanel property returns it.
        if (SystemSetting.ShowPanel)
        {
            m_DebugPanel = gameObject.AddComponent<DebugPanel>();
        }

        LogFileHandler.InitLogFile(GlobalDefine.s_LogDir, SystemSetting.ShowDebug);
    }

    void OnThirdLogin(string data)
    {
        GlobalFunc.Log("Login:GetThridLoginInfo:" + data);
        // Only a decoded JSON object is accepted. Arrays, plain values or a failed decode only log
        // an error and keep any earlier m_AccountData.
        object jsonData = MiniJSON.jsonDecode(data);
        Hashtable hashtable = null;
        if (jsonData is Hashtable)
        {
            hashtable = jsonData as Hashtable;
        }

        if (hashtable != null)
        {
            CommonUI.Instance.TipsBox.HideAllTipsBox(true);
            // PrepareLogin reads userid, vtoken, gameid, sessionid and keymd5 from this table on
            // the next successful connect.
            m_AccountData = hashtable;
            EventManager.BroadcastU2UEvent<bool>("U2U_Third_ShowSelectServerBtns", true, MessengerMode.DONT_REQUIRE_LISTENER);
        }
        else
        {
            GlobalFunc.LogError("have not get info from third login");
        }
    }

    IEnumerator OnShowSelectServer()
    {
        IEnumerator itor = null;
        // The flag makes the shader, UI and UI_Common preparation run once per process.
        if (!LoginLogic.loginLogic.IsUIResPrepared)
        {
            itor = PrepareUIResource();
            // Nested coroutines are stepped by hand, and each step waits one frame through yield
            // null. Whatever the inner iterator yields is dropped, so it must poll its own
            // conditions, as PrepareUIResource does.
            while (itor.MoveNext())
                yield return null;

            LoginLogic.loginLogic.IsUIResPrepared = true;
        }

        itor = UIManager.ShowUIAsync(EWndID.UI_SelectServer, null);
        while (itor.MoveNext())
            yield return null;

        if (m_StartBGCanvas != null)
        {
            m_StartBGCanvas.gameObject.SetActive(false);
        }

        // Account data may come from OnThirdLogin or from a session before ReStartGame. Without
        // it, the platform is asked to log in instead.
        if (m_AccountData != null)
        {
            EventManager.BroadcastU2UEvent<bool>("U2U_Third_ShowSelectServerBtns", true, MessengerMode.DONT_REQUIRE_LISTENER);
        }
        else
        {
            PCommonLogic.SendLoginMessage();
        }
    }

    IEnumerator PrepareUIResource()
    {
        // Shaders are ready before SceneLoader.PrepareUI runs and before UI_Common loads.
        ShaderLoader shaderLoader = ShaderLoader.LoadShader();
        while (!shaderLoader.AssetReady)
            yield return null;

        IEnumerator itor = SceneLoader.PrepareUI();
        while (itor.MoveNext())
            yield return null;

        // Loaded additively, so the current scene stays loaded alongside UI_Common.
        AsyncOperation asyncOp = Application.LoadLevelAdditiveAsync("UI_Common");
        if (asyncOp != null)
        {
            while (asyncOp.isDone == false)
                yield return null;
        }
        else
            GlobalFunc.LogError("Stage level load error: UI_Common");
    }

    void InitBugly()
    {
    }
}

/*
 * Entry panel for the dance-group war. ShowView uses the player's group membership and
 * GuildBattleLogic's phase and enroll flag to choose one of three paths: show enrollment, request
 * the enroll or prepare UI from the server, or move the player toward the battle scene. Sub views
 * are built lazily from prefabs on first property access and parented under this object. Server
 * replies arrive as L2U events that are registered in OnEnable and removed in OnDisable, so
 * handlers forward payloads to the sub views only while this panel is active.
 */
using Protocols;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 军团战主界面（入口）
/// </summary>
public class GBBox : MonoBehaviour
{
    [SerializeField]
    GameObject m_EnrollPreb;
    [SerializeField]
    GameObject m_PrepareBattlePre;
    [SerializeField]
    GameObject m_BattleMemberPre;
    [SerializeField]
    GameObject m_SystemIntroPre;

    GBEnrollView m_EnrollView;
    GBPrepare m_PrepareView;
    GBDispatchView m_MemberView;
    SystemIntro m_Intro;

    /// <summary>
    /// Builds the enroll view on first access. The RectTransform is reset with
    /// InitialRectTransform, and SetParent passes this box to the view. Because Unity treats
    /// destroyed objects as null, a destroyed view is rebuilt here.
    /// </summary>
    GBEnrollView SignUp
    {
        get
        {
            if (m_EnrollView == null)
            {
                GameObject go = Instantiate(m_EnrollPreb);
                go.transform.SetParent(transform);

                RectTransform rect = go.GetComponent<RectTransform>();
                if (rect != null)
                {
                    rect.offsetMin = new Vector2(0, 0);
                    rect.offsetMax = new Vector2(1, 1);
                    GlobalFunc.InitialRectTransform(rect);
                }

                m_EnrollView = go.GetComponent<GBEnrollView>();
                m_EnrollView.SetParent(this);
            }

            return m_EnrollView;
        }
    }

    GBPrepare PrepareView
    {
        get
        {
            if (m_PrepareView == null)
            {
                GameObject go = Instantiate(m_PrepareBattlePre);
                go.transform.SetParent(transform);

                RectTransform rect = go.GetComponent<RectTransform>();
                if (rect != null)
                {
                    rect.offsetMin = new Vector2(0, 0);
                    rect.offsetMax = new Vector2(1, 1);
                    GlobalFunc.InitialRectTransform(rect);
                }

                m_PrepareView = go.GetComponent<GBPrepare>();
                m_PrepareView.SetParent(this);
            }

            return m_PrepareView;
        }
    }

    /// <summary>
    /// Unlike the enroll and prepare views, this view and SystemIntro are not given a reference to
    /// this box.
    /// </summary>
    GBDispatchView MemberView
    {
        get
        {
            if (m_MemberView == null)
            {
                GameObject go = Instantiate(m_BattleMemberPre);
                go.transform.SetParent(transform);

                RectTransform rect = go.GetComponent<RectTransform>();
                if (rect != null)
                {
                    rect.offsetMin = new Vector2(0, 0);
                    rect.offsetMax = new Vector2(1, 1);
                    GlobalFunc.InitialRectTransform(rect);
                }

                m_MemberView = go.GetComponent<GBDispatchView>();
            }

            return m_MemberView;
        }
    }

    SystemIntro SystemIntro
    {
        get
        {
            if (m_Intro == null)
            {
                GameObject go = Instantiate(m_SystemIntroPre);
                go.transform.SetParent(transform);

                RectTransform rect = go.GetComponent<RectTransform>();
                if (rect != null)
                {
                    rect.offsetMin = new Vector2(0, 0);
                    rect.offsetMax = new Vector2(1, 1);
                    GlobalFunc.InitialRectTransform(rect);
                }

                m_Intro = go.GetComponent<SystemIntro>();
            }
            return m_Intro;
        }
    }

    public void ShowView()
    {
        #region 处理军团ID <= 0

        // A player with no dance group gets the enroll view in its false mode straight away, with
        // no server request.
        if (GamePlayer.MainPlayer.PlayerAttr.AttrData.HasDanceGroup() == false)
        {
            gameObject.SetActive(true);
            SignUp.ShowView(false);
            transform.SetAsLastSibling();
            return;
        }

        #endregion

        #region 根据状态显示界面

        // Past the Enroll phase, a player whose group has not enrolled is still sent to the enroll
        // UI request. The switch below handles the Enroll phase itself and the other phases for
        // enrolled groups.
        if (GuildBattleLogic.Instance.State > DanceGroupWarPhase.Enroll && GuildBattleLogic.Instance.IsEnroll == false)
        {
            // The panel is activated before sending so that OnEnable has already subscribed to the
            // reply event.
            gameObject.SetActive(true);

            DanceGroupWarOpenEnrollUIReq req = new DanceGroupWarOpenEnrollUIReq();
            req.opCode = 1;
            ClientNet.SendMessage(req);

            // Blocks input until the enroll reply arrives; the DanceGroupWarOpenEnrollUIRsp
            // listener then shows the enroll view.
            CommonUI.Instance.NetWaitControl.StartWaiting(ProtoID.CMD_DANCEGROUP_WarOpenEnrollUIRsp);
        }
        else
        {
            switch (GuildBattleLogic.Instance.State)
            {
                case DanceGroupWarPhase.Enroll:
                    gameObject.SetActive(true);

                    DanceGroupWarOpenEnrollUIReq enrollReq = new DanceGroupWarOpenEnrollUIReq();
                    enrollReq.opCode = 1;
                    ClientNet.SendMessage(enrollReq);

                    CommonUI.Instance.NetWaitControl.StartWaiting(ProtoID.CMD_DANCEGROUP_WarOpenEnrollUIRsp);
                    break;
                case DanceGroupWarPhase.Prepare:
                    gameObject.SetActive(true);

                    DanceGroupWarOpenPrepareUIReq preReq = new DanceGroupWarOpenPrepareUIReq();
                    preReq.opCode = 1;
                    ClientNet.SendMessage(preReq);

                    // The prepare request waits on a state notification rather than a response;
                    // OnHandlePrepareUIStateNtf then builds and shows the prepare view.
                    CommonUI.Instance.NetWaitControl.StartWaiting(ProtoID.CMD_DANCEGROUP_WarPrepareUIStateNtf);
                    break;
                case DanceGroupWarPhase.PrepareFinished:
                case DanceGroupWarPhase.Start:
                case DanceGroupWarPhase.Closed:
                    // From the dance wait room the player confirms first, and only then is the
                    // location set to GBSCENE and the current scene left. From anywhere else
                    // EnterGBScene is called directly.
                    if (GlobalDefine.s_CurPlayerLocation == EPlayerLocation.DANCEWAITROOM)
                    {
                        CommonUI.Instance.TipsBox.ShowYesNoTipsBox(new TipsBoxContent(SystemTips.GetTipsContent("GuildBattle_EnterBattleMapTips"), string.Empty),
                            delegate()
                            {
                                GlobalDefine.s_CurPlayerLocation = EPlayerLocation.GBSCENE;
                                SceneLogic.Instance.PlayerLeaveSceneReq(false);
                            }, null);
                    }
                    else
                    {
                        GuildBattleLogic.Instance.EnterGBScene(null);
                    }

                    // The box hides itself in these phases, which also removes its event
                    // listeners.
                    gameObject.SetActive(false);
                    break;
                default:
                    gameObject.SetActive(false);
                    break;
            }
        }

        #endregion

        // Runs on every path except the no-group return, including paths that hid the box.
        transform.SetAsLastSibling();
    }

    public void HideView()
    {
        gameObject.SetActive(false);
    }

    /// <summary>
    /// Only sends the request; MemberView is created and shown when the member list notification
    /// reaches OnHandleParticipateMemberListStateNtf.
    /// </summary>
    public void OpenMemberListBox()
    {
        DanceGroupWarParticipateMemberListReq req = new DanceGroupWarParticipateMemberListReq();
        req.opCode = 1;
        ClientNet.SendMessage(req);

        CommonUI.Instance.NetWaitControl.StartWaiting(ProtoID.CMD_DANCEGROUP_WarParticipateMemberListStateNtf);
    }

    public void OpenTipBox(string instruction)
    {
        // The first call instantiates the intro prefab.
        SystemIntro.ShowView(instruction);
    }

    /// <summary>
    /// Each listener added here has a matching removal in OnDisable with the same event name and
    /// handler.
    /// </summary>
    void OnEnable()
    {
        EventManager.AddL2UEventListener<DanceGroupWarOpenRewardUIRsp>("L2U_GuildBattle_DanceGroupWarOpenRewardUIRsp", OnHandleOpenRewardUIRsp);
        EventManager.AddL2UEventListener<DanceGroupWarPrepareUIStateNtf>("L2U_GuildBattle_WarPrepareUIStateNtf", OnHandlePrepareUIStateNtf);
        EventManager.AddL2UEventListener<DanceGroupWarParticipateMemberListStateNtf>("L2U_GuildBattle_WarParticipateMemberListStateNtf", OnHandleParticipateMemberListStateNtf);
        EventManager.AddL2UEventListener<DanceGroupWarOpenEnrollUIRsp>("L2U_GuildBattle_WarOpenEnrollUIRsp", OnHandleOpenEnrollUIRsp);
        EventManager.AddL2UEventListener("L2U_GuildBattle_WarPhaseNtf", OnHandlePhaseNtf);
        EventManager.AddL2UEventListener<DanceGroupWarSettingRsp>("L2U_GuildBattle_WarSettingRsp", OnHandleProtoBody);
        EventManager.AddL2UEventListener("L2U_System_PlayerExpandStaticDataNtf", OnHandleSystemOnOff);
    }
    void OnDisable()
    {
        EventManager.RemoveL2UEventListener<DanceGroupWarOpenRewardUIRsp>("L2U_GuildBattle_DanceGroupWarOpenRewardUIRsp", OnHandleOpenRewardUIRsp);
        EventManager.RemoveL2UEventListener<DanceGroupWarPrepareUIStateNtf>("L2U_GuildBattle_WarPrepareUIStateNtf", OnHandlePrepareUIStateNtf);
        EventManager.RemoveL2UEventListener<DanceGroupWarParticipateMemberListStateNtf>("L2U_GuildBattle_WarParticipateMemberListStateNtf", OnHandleParticipateMemberListStateNtf);
        EventManager.RemoveL2UEventListener<DanceGroupWarOpenEnrollUIRsp>("L2U_GuildBattle_WarOpenEnrollUIRsp", OnHandleOpenEnrollUIRsp);
        EventManager.RemoveL2UEventListener("L2U_GuildBattle_WarPhaseNtf", OnHandlePhaseNtf);
        EventManager.RemoveL2UEventListener<DanceGroupWarSettingRsp>("L2U_GuildBattle_WarSettingRsp", OnHandleProtoBody);
        EventManager.RemoveL2UEventListener("L2U_System_PlayerExpandStaticDataNtf", OnHandleSystemOnOff);
    }

    void OnHandleSystemOnOff()
    {
        // Forwards only to a prepare view that already exists and never creates one.
        if (m_PrepareView != null)
            m_PrepareView.OnHandleSystemOnOff();
    }
    void OnHandleOpenRewardUIRsp(DanceGroupWarOpenRewardUIRsp rsp)
    {
        // Reading PrepareView creates the prepare view if it does not exist yet.
        PrepareView.OpenRewardBox(rsp);
    }

    void OnHandlePrepareUIStateNtf(DanceGroupWarPrepareUIStateNtf ntf)
    {
        PrepareView.ShowView(ntf);
    }

    void OnHandleParticipateMemberListStateNtf(DanceGroupWarParticipateMemberListStateNtf ntf)
    {
        MemberView.ShowView(ntf);
        // Moved to the front after filling so it draws over the box and the other sub views.
        MemberView.transform.SetAsLastSibling();
    }

    void OnHandleOpenEnrollUIRsp(DanceGroupWarOpenEnrollUIRsp rsp)
    {
        SignUp.ShowView(true);
    }
    void OnHandlePhaseNtf()
    {
        // Refreshes enrollment only when the phase is Enroll and the enroll view already exists
        // and is active; a phase change never opens it.
        if (GuildBattleLogic.Instance.State == DanceGroupWarPhase.Enroll && m_EnrollView != null && m_EnrollView.gameObject.activeSelf)
        {
            SignUp.ShowView(true);
        }
    }

    void OnHandleProtoBody(ProtoBody body)
    {
        // Setting replies are dropped unless the member view exists and is active.
        if (m_MemberView != null && m_MemberView.gameObject.activeSelf)
        {
            MemberView.HandleProtobody(body);
        }
    }

}

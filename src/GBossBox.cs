/*
 * A guild boss container that picks which child view to show from the current boss phase. ShowView
 * hides any existing subviews, stops players without a guild, and then sends an open-UI request
 * for the phase. The listeners added in OnEnable route the server replies to the lazily built
 * unselected, selected or prepare view. A phase notification reruns ShowView. The subviews call
 * back through RegisterParent and can use the time formatting, the currency prompt and the intro
 * panel offered here.
 */
using Protocols;
using StaticData;
using System;
using UnityEngine;

public class GBossBox : MonoBehaviour
{
    [SerializeField]
    private GameObject m_UnSelectPreb;

    [SerializeField]
    private GameObject m_SelectedPreb;

    [SerializeField]
    private GameObject m_PreparePreb;

    //系统介绍Prefab
    [SerializeField]
    private GameObject m_SystemInfoPreb;

    //还未选择boss视图
    private GBossUnSelectView m_UnSelectView;

    /// <summary>
    /// Built on first access from the prefab as a child of this box, stretched by
    /// GlobalFunc.InitialRectTransform and given this box through RegisterParent. Later reads
    /// return the same instance, and SelectView and PrepareView follow the same pattern.
    /// </summary>
    private GBossUnSelectView UnSelectView
    {
        get
        {
            if(null == m_UnSelectView)
            {
                GameObject obj = Instantiate(m_UnSelectPreb);
                obj.transform.SetParent(transform);
                RectTransform rectTransform = obj.GetComponent<RectTransform>();
                if (rectTransform != null)
                {
                    rectTransform.offsetMin = new Vector2(0, 0);
                    rectTransform.offsetMax = new Vector2(1, 1);
                    GlobalFunc.InitialRectTransform(rectTransform);
                }
                m_UnSelectView = obj.GetComponent<GBossUnSelectView>();
                m_UnSelectView.RegisterParent(this);
            }
            return m_UnSelectView;
        }
    }

    //选择boss视图
    private GBossSelectView m_SelectView;

    private GBossSelectView SelectView
    {
        get
        {
            if (null == m_SelectView)
            {
                GameObject obj = Instantiate(m_SelectedPreb);
                obj.transform.SetParent(transform);
                RectTransform rectTransform = obj.GetComponent<RectTransform>();
                if (rectTransform != null)
                {
                    rectTransform.offsetMin = new Vector2(0, 0);
                    rectTransform.offsetMax = new Vector2(1, 1);
                    GlobalFunc.InitialRectTransform(rectTransform);
                }
                m_SelectView = obj.GetComponent<GBossSelectView>();
                m_SelectView.RegisterParent(this);
            }
            return m_SelectView;
        }
    }

    //准备公会Boss战(集结点),倒计时并不固定，需要从服务端获取当前阶段
    private GBossPrepareView m_PrepareView;
    
    private GBossPrepareView PrepareView
    {
        get
        {
            if(null == m_PrepareView)
            {
                GameObject obj = Instantiate(m_PreparePreb);
                obj.transform.SetParent(transform);
                RectTransform rectTransform = obj.GetComponent<RectTransform>();
                if (rectTransform != null)
                {
                    rectTransform.offsetMin = new Vector2(0, 0);
                    rectTransform.offsetMax = new Vector2(1, 1);
                    GlobalFunc.InitialRectTransform(rectTransform);
                }
                m_PrepareView = obj.GetComponent<GBossPrepareView>();
                m_PrepareView.RegisterParent(this);
            }
            return m_PrepareView;
        }
    }

    //系统介绍界面
    private SystemIntro m_SystemIntro;

    private SystemIntro SystemIntro
    {
        get
        {
            if(null == m_SystemIntro)
            {
                // Placed at zero position with zero sizeDelta and unit scale directly, without
                // InitialRectTransform or RegisterParent.
                GameObject systemIntroGo = Instantiate(m_SystemInfoPreb);
                systemIntroGo.transform.SetParent(transform);
                systemIntroGo.transform.localPosition = Vector3.zero;
                systemIntroGo.transform.localScale = Vector3.one;
                RectTransform rect = systemIntroGo.GetComponent<RectTransform>();
                rect.anchoredPosition3D = Vector3.zero;
                rect.sizeDelta = Vector2.zero;
                m_SystemIntro = systemIntroGo.GetComponent<SystemIntro>();
            }
            return m_SystemIntro;
        }
    }


    public void ShowView()
    {
        // The fields are checked instead of the properties, so only views already created are
        // hidden and no prefab is instantiated just to hide it.
        if (m_UnSelectView!=null)
        {
            m_UnSelectView.HideView(false);
        }

        if (m_SelectView != null)
        {
            m_SelectView.HideView(false);
        }

        if (m_PrepareView != null)
        {
            m_PrepareView.HideView(false);
        }

        if (m_SystemIntro != null)
        {
            m_SystemIntro.HideView();
        }

        if(!GamePlayer.MainPlayer.PlayerAttr.AttrData.HasDanceGroup())
        {
            //弹出对话框，提示玩家加入公会才能开启公会Boss战; 需求改变，使用配置表中的提示
            CommonUI.Instance.TipsBox.ShowOKTipsBox(new TipsBoxContent(SystemTips.GetTipsContent("GuildBattle_NoGuildTip"), string.Empty),
                ()=>
                {
                    // The OK callback opens the guild lobby. The return below leaves the box's
                    // active state as it was.
                    UIManager.ShowUISync(EWndID.UI_GuildLobby, null, EWndID.UI_World);
                }, false);

            return;
        }

        // SelectBoss asks for the boss-selection data, Scount, Start and Idle ask for the prepare
        // data, and any other phase hides the box.
        GuildBossPhase phase = GuildBossLogic.Instance.State;

        switch (phase)
        {
            case GuildBossPhase.SelectBoss:
                {
                    // Activating before sending runs OnEnable, so the response listeners exist
                    // before the reply event is raised.
                    gameObject.SetActive(true);
                    GuildBossSelectBossOpenUiReq guildBossSelectBossOpenUiReq = new GuildBossSelectBossOpenUiReq();
                    guildBossSelectBossOpenUiReq.RoleId = GamePlayer.MainPlayer.PlayerAttr.AttrData.RoleId;
                    ClientNet.SendMessage(guildBossSelectBossOpenUiReq);
                    CommonUI.Instance.NetWaitControl.StartWaiting(ProtoID.CMD_GUILDBOSS_SELECT_BOSS_OPEN_UI_RSP);
                }
                break;
            case GuildBossPhase.Scount:
            case GuildBossPhase.Start:
            case GuildBossPhase.Idle:
                {
                    gameObject.SetActive(true);
                    GuildBossPrepareOpenUiReq guildBossPrepareOpenUiReq = new GuildBossPrepareOpenUiReq();
                    guildBossPrepareOpenUiReq.RoleId = GamePlayer.MainPlayer.PlayerAttr.AttrData.RoleId;
                    ClientNet.SendMessage(guildBossPrepareOpenUiReq);
                    CommonUI.Instance.NetWaitControl.StartWaiting(ProtoID.CMD_GUILDBOSS_PREPARE_OPEN_UI_RSP);
                }
                break;
            default:
                // Deactivating also runs OnDisable and removes the listeners. Phase notifications
                // then stop reaching this box until it is shown again.
                gameObject.SetActive(false);
                break;
        }

        // Brings the box in front of its siblings on every path that reaches this point.
        transform.SetAsLastSibling();
    }

    public void HideView()
    {
        gameObject.SetActive(false);
    }


    private void OnEnable()
    {
        // Listeners exist only while the box is active, and OnDisable removes the same five.
        EventManager.AddL2UEventListener<GuildBossPhaseNtf>("L2U_GuildBoss_PhaseNtf", OnHandleGuildBossPhaseNtf);
        EventManager.AddL2UEventListener<BossInfo>("L2U_GuildBoss_SelectBossRsp",OnHandleGuildBossSelectBossRsp);
        EventManager.AddL2UEventListener<GuildBossSelectBossOpenUiRsp>("L2U_GuildBoss_SelectBossOpenUiRsp", OnHandleSelectBossOpenUiRsp);
        EventManager.AddL2UEventListener<GuildBossPrepareOpenUiRsp>("L2U_GuildBoss_PrepareOpenUiRsp", OnHandleGuildBossPrepareOpenUiRsp);
        EventManager.AddL2UEventListener<ScoutInfo>("L2U_GuildBoss_PlayerScountRsp", OnHandleGuildBossPlayerScountRsp);
    }

    private void OnDisable()
    {
        EventManager.RemoveL2UEventListener<GuildBossPhaseNtf>("L2U_GuildBoss_PhaseNtf", OnHandleGuildBossPhaseNtf);
        EventManager.RemoveL2UEventListener<BossInfo>("L2U_GuildBoss_SelectBossRsp", OnHandleGuildBossSelectBossRsp);
        EventManager.RemoveL2UEventListener<GuildBossSelectBossOpenUiRsp>("L2U_GuildBoss_SelectBossOpenUiRsp", OnHandleSelectBossOpenUiRsp);
        EventManager.RemoveL2UEventListener<GuildBossPrepareOpenUiRsp>("L2U_GuildBoss_PrepareOpenUiRsp", OnHandleGuildBossPrepareOpenUiRsp);
        EventManager.RemoveL2UEventListener<ScoutInfo>("L2U_GuildBoss_PlayerScountRsp", OnHandleGuildBossPlayerScountRsp);
    }

    private void OnHandleGuildBossPlayerScountRsp(ScoutInfo scoutInfo)
    {
        //刷新召唤信息
        PrepareView.RefreshScoutInfo(scoutInfo, true);
    }

    private void OnHandleGuildBossPrepareOpenUiRsp(GuildBossPrepareOpenUiRsp rsp)
    {
        //处理一切，玩家是否已经下注Boss，倒计时，召唤次数，是否领取奖励
        PrepareView.ShowView(rsp);
    }

    //处理选择Boss回复
    private void OnHandleGuildBossSelectBossRsp(BossInfo bossInfo)
    {
        //还未选择界面隐藏
        UnSelectView.HideView(false);
        // After the player picks a boss, the unselected view gives way to the selected view filled
        // from the reply.
        SelectView.ShowView(bossInfo);
    }

    //处理服务端GuildBoss阶段通知
    private void OnHandleGuildBossPhaseNtf(GuildBossPhaseNtf ntf)
    {
        // Each phase change reruns ShowView, which hides the subviews and requests fresh data for
        // the new phase.
        ShowView();
    }

    private void OnHandleSelectBossOpenUiRsp(GuildBossSelectBossOpenUiRsp rsp)
    {
        //检查角色是否已经选择了boss
        if (!rsp.IsSelect)
        {
            // Players who have not chosen get the unselected view; otherwise the selected view is
            // filled from the response.
            UnSelectView.ShowView();
        }
        else
        {
            SelectView.ShowView(rsp);
        }
    }

    private void OnHandlePrepareOpenUiRsp(GuildBossPrepareOpenUiRsp rsp)
    {
        PrepareView.ShowView(rsp);
    }


    public string GetLeftTime(DateTime endTime)
    {
        // Time left until endTime by server clock, as HH:MM:SS. For example, 3725 seconds gives 1
        // hour, 2 minutes and 5 seconds, "01:02:05". An endTime at or before now gives "00:00:00".
        TimeSpan timeSpan = endTime - ServerTime.Instance.CurServerTime;

        double seconds = timeSpan.TotalSeconds;

        int hour = 0;
        int minute = 0;
        int second = 0;

        if (seconds > 0)
        {
            // The cast drops fractional seconds before the split.
            hour = (int)seconds / 3600;
            minute = ((int)seconds - hour * 3600) / 60;
            second = (int)seconds - hour * 3600 - minute * 60;
        }
        return string.Format("{0:D2}:{1:D2}:{2:D2}", hour, minute, second);
    }

    public void NotEnoughCurrencyM()
    {
        // A yes/no prompt about too little currency, where yes opens the recharge window.
        CommonUI.Instance.TipsBox.ShowYesNoTipsBox(new TipsBoxContent(SystemTips.GetTipsContent("NotEnoughCurrencyM"), string.Empty),
            ()=>
            {
                UIManager.ShowUISync(EWndID.UI_Recharge);
            });
    }

    public void ShowSystemIntro(string str)
    {
        // Creates the intro panel on first use.
        SystemIntro.ShowView(str);
    }
}

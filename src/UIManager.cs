using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Shows and hides windows by EWndID. A window is made on its first show, as a child of the
/// persistent "UIManager" object that the first use of uimanager makes. UIRelation keeps, for a
/// window that ShowUISync showed in place of others, those others; HideUI of it shows them again.
/// </summary>
public class UIManager : MonoBehaviour
{
    // The window class of each EWndID; an id missing here has no window in the program.
    private static readonly Dictionary<EWndID, Type> s_WndTypes = new Dictionary<EWndID, Type>
    {
        { EWndID.UI_SelectServer, typeof(UI_SelectServer) },
        { EWndID.UI_Login, typeof(UI_Login) },
        { EWndID.UI_CreateRole, typeof(UI_CreateRole) },
        { EWndID.UI_World, typeof(UI_World) },
        { EWndID.UI_WaitRoom, typeof(UI_WaitRoom) },
        { EWndID.UI_Achievement, typeof(AchievementUIControl) },
        { EWndID.UI_Drama, typeof(DramaControl) },
        { EWndID.UI_ActivityCenter, typeof(ActivityCenterControl) },
        { EWndID.UI_MonthCard, typeof(MonthCardView) },
        { EWndID.UI_Build, typeof(BuildUIControl) },
        { EWndID.UI_ExhibitionHall, typeof(ExhibitionHallControl) },
        { EWndID.UI_CoupleDate, typeof(CoupleDateControl) },
        { EWndID.UI_GameSetting, typeof(SetControl) },
        { EWndID.UI_GuildBoss, typeof(GuildBossControl) },
        { EWndID.UI_LuckTreasure, typeof(LuckTreasureControl) },
        { EWndID.UI_Auction, typeof(AuctionControl) },
        { EWndID.UI_GuildBattle, typeof(UI_GuildBattle) },
    };

    private static UIManager s_UIManager = null;
    public static UIManager uimanager
    {
        get
        {
            if (s_UIManager == null)
            {
                GameObject go = new GameObject("UIManager");
                DontDestroyOnLoad(go);
                s_UIManager = go.AddComponent<UIManager>();
            }
            return s_UIManager;
        }
    }

    private readonly Dictionary<EWndID, UIWindow> m_Windows = new Dictionary<EWndID, UIWindow>();
    private readonly Dictionary<EWndID, EWndID[]> m_UIRelation = new Dictionary<EWndID, EWndID[]>();
    private Camera m_UICamera;

    public Dictionary<EWndID, EWndID[]> UIRelation { get { return m_UIRelation; } }

    public static IEnumerator ShowUIAsync(EWndID id, object uiData = null)
    {
        uimanager.ShowWnd(id, uiData);
        yield break;
    }

    /// <summary>
    /// Hides the others and shows id in their place; an id with no window leaves the others shown.
    /// </summary>
    public static void ShowUISync(EWndID id, object uiData = null, params EWndID[] others)
    {
        UIManager mgr = uimanager;
        if (mgr.GetUIWnd(id) == null && !s_WndTypes.ContainsKey(id))
        {
            GlobalFunc.LogError("UIManager: no window class for " + id);
            return;
        }
        foreach (EWndID other in others)
            mgr.HideWnd(other);

        if (mgr.ShowWnd(id, uiData) && others.Length > 0)
            mgr.m_UIRelation[id] = others;
    }

    public static void HideUI(EWndID id)
    {
        UIManager mgr = uimanager;
        mgr.HideWnd(id);

        EWndID[] replaced;
        if (mgr.m_UIRelation.TryGetValue(id, out replaced))
        {
            mgr.m_UIRelation.Remove(id);
            foreach (EWndID other in replaced)
                mgr.ShowWnd(other, null);
        }
    }

    public static void DestroyAllUI()
    {
        UIManager mgr = uimanager;
        foreach (UIWindow wnd in mgr.m_Windows.Values)
        {
            wnd.DoHide();
            Destroy(wnd.gameObject);
        }
        mgr.m_Windows.Clear();
    }

    public static Camera GetUICamera()
    {
        UIManager mgr = uimanager;
        if (mgr.m_UICamera == null)
            mgr.m_UICamera = CommonUI.CreateChild<Camera>(mgr.transform, "UICamera");
        return mgr.m_UICamera;
    }

    public UIWindow GetUIWnd(EWndID id)
    {
        UIWindow wnd;
        m_Windows.TryGetValue(id, out wnd);
        return wnd;
    }

    public bool IsUIShowing(EWndID id)
    {
        UIWindow wnd = GetUIWnd(id);
        return wnd != null && wnd.gameObject.activeSelf;
    }

    public void ClearRelation()
    {
        m_UIRelation.Clear();
    }

    private bool ShowWnd(EWndID id, object uiData)
    {
        UIWindow wnd = GetUIWnd(id);
        if (wnd == null)
        {
            Type type;
            if (!s_WndTypes.TryGetValue(id, out type))
            {
                GlobalFunc.LogError("UIManager: no window class for " + id);
                return false;
            }

            // Made inactive, so its Awake runs when DoShow activates it, after PrepareToShow.
            GameObject go = new GameObject(id.ToString(), typeof(RectTransform), typeof(Canvas));
            go.SetActive(false);
            go.transform.SetParent(transform, false);
            wnd = (UIWindow)go.AddComponent(type);
            wnd.WndID = id;
            m_Windows[id] = wnd;
        }

        wnd.DoShow(uiData);
        return true;
    }

    private void HideWnd(EWndID id)
    {
        UIWindow wnd = GetUIWnd(id);
        if (wnd != null)
            wnd.DoHide();
    }
}

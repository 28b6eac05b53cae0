/*
 * Runs the achievement window: a medal/achievement panel switch, three catalog tabs whose list is
 * built from pooled rows, an overall points bar, a completed-history box and a reward box. Setting
 * ToggleType is the one path that rebuilds the list through Refresh, which pulls the catalog's
 * units, shows them and starts a coroutine that scrolls to a pending achievement. GoCurAchievement
 * sets that pending id and raises m_ForceRefresh while it selects the tab, so OnClickToggle stays
 * out, then sets ToggleType itself. Notifications from the logic layer rebuild the list and refill
 * any open box, and AlreadyHide returns the window to no catalog and destroys the shown rows.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System;
using UnityEngine.UI;

public class AchievementUIControl : UIWindow
{
    [SerializeField]
    private Transform m_RootNode;
    [SerializeField]
    private Transform m_CacheNode;
    [SerializeField]
    private GameObject [] m_ItemPrebs;

    [SerializeField]
    private List<Toggle> m_Toggles;
    [SerializeField]
    private GameObject m_ToggleParent;
    [SerializeField]
    private CompleteAchievementBox m_CompletedAchievementBox;
    [SerializeField]
    private AchievementRewardBox m_RewardBox;
    /// <summary>
    /// Current catalog; None until a tab is chosen and again after AlreadyHide. Catalog N belongs
    /// to tab N-1 and to AchievementsArray[N-1].
    /// </summary>
    private AchievementCatalog m_ToggleType;

    [SerializeField]
    private MyProgress m_MyProgress;
    [SerializeField]
    private Text m_ProgressPercent;
    [SerializeField]
    private ScrollRect m_ScrollRect;

    private AchievementItemPool m_ItemPool;
    /// <summary>
    /// Created on first use from the root, cache node and prefabs, so those serialized fields must
    /// be set by then.
    /// </summary>
    private AchievementItemPool ItemPool
    {
        get
        {
            if (m_ItemPool == null)
            {
                m_ItemPool = new AchievementItemPool(m_RootNode, m_CacheNode, m_ItemPrebs);
            }
            return m_ItemPool;
        }
    }

    /// <summary>
    /// Rows now shown, in list order, so a row's position here is the index used for scrolling.
    /// </summary>
    private List<AchievementTipItemBase> m_ShowItemList = new List<AchievementTipItemBase>();
    /// <summary>
    /// Id to scroll to on the next Refresh; zero means none, and it is cleared once a shown row
    /// matches it.
    /// </summary>
    private int m_ShowId;
    /// <summary>
    /// Raised only inside GoCurAchievement so that the tab events it causes are ignored by
    /// OnClickToggle.
    /// </summary>
    private bool m_ForceRefresh = false;

    [SerializeField]
    private GameObject m_PanelToggleParent;
    [SerializeField]
    private List<Toggle> m_PanelToggles;

    public AchievementCatalog ToggleType
    {
        get
        {
            return m_ToggleType;
        }
        set
        {
            // Every assignment rebuilds the list, even when the catalog is unchanged.
            m_ToggleType = value;
            Refresh();
        }
    }

    public void OnClickCloseBtn()
    {
        UIManager.ShowUISync(GlobalFunc.GetCurSceneWndID(), null, EWndID.UI_Achievement);
    }

    public void OnClickHistoryBtn()
    {
        m_CompletedAchievementBox.ShowView();
    }

    public void OnClickRewardBtn()
    {
        m_RewardBox.ShowView(GetRewardUnitList());
    }

    public void OnClickToggle(Toggle toggle)
    {
        // Only a tab turning on acts. Tabs 0, 1 and 2 map to Person, Guild and Couple, and
        // choosing the catalog already shown does nothing.
        if (toggle.isOn)
        {
            int index = m_Toggles.IndexOf(toggle);
            if (index < 0)
            {
                return;
            }
            if (m_ForceRefresh)
            {
                return;
            }
            if (index == 0 && ToggleType != AchievementCatalog.Person)
            {
                ToggleType = AchievementCatalog.Person;
            }
            else if (index == 1 && ToggleType != AchievementCatalog.Guild)
            {
                ToggleType = AchievementCatalog.Guild;
            }
            else if (index == 2 && ToggleType != AchievementCatalog.Couple)
            {
                ToggleType = AchievementCatalog.Couple;
            }
        }
    }

    public void GoCurAchievement(int achievementId)
    {
        m_RewardBox.HideView();
        // Keeps the hundreds and thousands digits: 123456 % 10000 = 3456, and 3456 / 100 = 34. Any
        // loaded achievement with the same two digits counts as a match.
        int curId = (achievementId % 10000) / 100;
        List<AchievementItem>[] dataArray = AchievementLogic.Instance.AchievementsArray;
        // Scans the catalogs in order; the first match wins and the method returns there, even
        // when that catalog is not positive.
        for (int i = 0; i < dataArray.Length; i++)
        {
            for (int j = 0; j < dataArray[i].Count; j++)
            {
                int nextId = (dataArray[i][j].Id % 10000) / 100; 
                if (nextId == curId)
                {
                    m_ShowId = dataArray[i][j].Id;
                    int catalog = (int)AchievementLogic.Instance.GetAchievementCatalogById(m_ShowId);
                    if (catalog > 0)
                    {
                        // Turning the tab on fires its change event, which OnClickToggle ignores
                        // while this is raised. A tab that is already on has its event invoked by
                        // hand so its listeners still run.
                        m_ForceRefresh = true;
                        if (m_Toggles[catalog - 1].isOn)
                        {
                            if (m_Toggles[catalog - 1].onValueChanged != null)
                            {
                                m_Toggles[catalog - 1].onValueChanged.Invoke(true);
                            }
                        }
                        else
                        {
                            m_Toggles[catalog - 1].isOn = true;
                        }
                        // Set directly so Refresh runs and scrolls to m_ShowId even when the
                        // catalog does not change.
                        ToggleType = (AchievementCatalog)catalog;
                        m_ForceRefresh = false;
                    }
                    return;
                }
            }
        }
    }

    protected override void PrepareToShow(object uiData)
    {
        // The shared item detail view is attached to this window's canvas while it is open;
        // AlreadyHide frees it.
        CommonUI.Instance.ItemDetailView.AttachTo(UICanvas.transform, true);

        InitPanelToggle();
        InitToggle();
        InitOverViewProgress();
    }

    protected override void AlreadyHide()
    {
        CommonUI.Instance.ItemDetailView.Free();
        // Back to None so choosing Person on the next show counts as a change in OnClickToggle.
        m_ToggleType = AchievementCatalog.None;
        ItemPool.Clear();
        // Rows still shown are destroyed here rather than returned to the pool.
        for (int i = 0; i < m_ShowItemList.Count; i++)
        {
            AchievementTipItemBase item = m_ShowItemList[i];
            Destroy(item.gameObject);
        }
        m_ShowItemList.Clear();
    }

    private List<AchievementUnit> GetRewardUnitList()
    {
        List<AchievementUnit> unitList = new List<AchievementUnit>();
        Dictionary<int, StaticData.AchievementEntry> staticData = AchievementLogic.Instance.AchievementStaticDic;
        foreach(var data in staticData)
        {
            var entry = data.Value;
            // Entries with a reward string for either sex are candidates; the unit parses only the
            // player's own sex plus resource rewards, so it can still come out empty and be
            // dropped.
            if (!string.IsNullOrEmpty(entry.FemaleReward) || !string.IsNullOrEmpty(entry.MaleReward))
            {
                // The record is built from static data alone: completed ids get EAF_HasFinished
                // and the rest EAF_IsGot, the flag that gives AchievementRewardItem an active Go
                // button.
                Protocols.AchievementItem achievement = new Protocols.AchievementItem()
                {
                    Id = entry.Id,
                    complete_date = DateTime.MinValue,
                    flag = AchievementLogic.Instance.IsCompleted(entry.Id) ? Protocols.EAchievementFlag.EAF_HasFinished : Protocols.EAchievementFlag.EAF_IsGot
                };
                AchievementUnit unit = new AchievementUnit(achievement);
                if(unit.rewards.Count != 0)
                {
                    unitList.Add(unit);
                }    
            }
        }
        return unitList;
    }

    private List<AchievementUnit> GetMainUIUnitList()
    {
        List<AchievementItem> itemList = new List<AchievementItem>();
        // Outside the real catalogs, including None after hiding, the list stays empty.
        if (m_ToggleType > AchievementCatalog.None && m_ToggleType < AchievementCatalog.Max)
        {            
            itemList.AddRange(AchievementLogic.Instance.AchievementsArray[(int)m_ToggleType - 1]);
        }

        List<AchievementUnit> unitList = new List<AchievementUnit>();
        for (int i = 0; i < itemList.Count; i++)
        {
            AchievementUnit unit = new AchievementUnit(itemList[i]);
            unitList.Add(unit);
        }
        // Ascending priority; the sort is not stable, so equal priorities have no fixed order.
        unitList.Sort((AchievementUnit a1, AchievementUnit a2) => a1.priority.CompareTo(a2.priority));
        return unitList;
    }

    private IEnumerator SetLayoutPositionBy(int index)
    {
        // Yielding a plain value in a Unity coroutine waits one frame, so the position is set a
        // frame after the rows were shown.
        yield return 2;

        float moveDistence = 0;
        if (index >= 0)
        {
            VerticalLayoutGroup layout = m_RootNode.GetComponent<VerticalLayoutGroup>();
            float curPosition_y = 0;
            float scrollRectHeight = m_ScrollRect.gameObject.GetComponent<RectTransform>().sizeDelta.y;
            float itemHeight = 0;
            float topOffset = layout.padding.top;
            float space = layout.spacing;
            if (m_ItemPrebs != null && m_ItemPrebs.Length > 0)
            {
                // Every row is taken to be as tall as the first prefab. Example: index 3, height
                // 100, spacing 10 and top padding 20 give 3*100 + 3*10 + 20 = 350.
                itemHeight = m_ItemPrebs[0].GetComponent<LayoutElement>().preferredHeight;
                curPosition_y = index * itemHeight + index * space + topOffset;
                moveDistence = Mathf.Max(0, curPosition_y);
                Vector2 rootSize = m_RootNode.GetComponent<RectTransform>().sizeDelta;
                // The content is grown to at least the view height plus that offset, so the scroll
                // can reach it.
                rootSize.y = Mathf.Max(scrollRectHeight + moveDistence, rootSize.y);
                m_RootNode.GetComponent<RectTransform>().sizeDelta = rootSize;
            }
        }

        RectTransform rectTrans = m_RootNode.GetComponent<RectTransform>();
        Vector3 vec = rectTrans.anchoredPosition3D;
        // With index -1 the offset stays 0 and the list returns to the top; velocity is cleared so
        // leftover scroll motion does not move it.
        vec.y = moveDistence;
        rectTrans.anchoredPosition3D = vec;
        m_ScrollRect.velocity = Vector2.zero;
    }

    private void Refresh()
    {
        FreeShowItes();
        int index = -1;
        // With no pending id, isFind starts true and no row is searched for.
        bool isFind = true;
        if (m_ShowId > 0)
        {
            isFind = false;
        }
        List<AchievementUnit> unitList = GetMainUIUnitList();
        for (int i = 0; i < unitList.Count; i++)
        {
            // The row prefab is chosen by achievementType; a null row is skipped and does not
            // count toward the index.
            AchievementTipItemBase item = ItemPool.GetAchievementItem(unitList[i].achievementType);
            if (item != null)
            {
                item.ShowView(unitList[i]);
                m_ShowItemList.Add(item);
                if (!isFind && unitList[i].achievementId == m_ShowId)
                {
                    index = m_ShowItemList.Count - 1;
                    m_ShowId = 0;
                    isFind = true;
                }
            }
        }
        // Runs on GameMain.maingame rather than on this component.
        GameMain.maingame.StartCoroutine(SetLayoutPositionBy(index));
    }

    private void FreeShowItes()
    {
        for (int i = 0; i < m_ShowItemList.Count; i++)
        {
            ItemPool.FreeAchievementItem(m_ShowItemList[i]);
        }
        m_ShowItemList.Clear();
    }

    /// <summary>
    /// Clears every catalog tab and turns the first on while the tab parent is inactive, then shows
    /// the parent again.
    /// </summary>
    private void InitToggle()
    {
        m_ToggleParent.SetActive(false);
        for (int i = 0; i < m_Toggles.Count; i++)
        {
            m_Toggles[i].isOn = false;
        }
        m_Toggles[0].isOn = true;
        m_ToggleParent.SetActive(true);
    }

    private void InitOverViewProgress()
    {
        int curPoint = AchievementLogic.Instance.CurPoints;
        int totalPoint = AchievementLogic.Instance.TotalPoints;
        m_MyProgress.Init(curPoint, totalPoint, null);
        // The same points feed the bar and the text, for example 40/120.
        m_ProgressPercent.text = (curPoint) + "/" + (totalPoint);
    }

    /// <summary>
    /// Listeners are added here and removed in OnDisable in matching pairs, so the window reacts
    /// only while enabled.
    /// </summary>
    private void OnEnable()
    {
        EventManager.AddL2UEventListener("L2U_AchievementCompletedNtf", OnHandleAchievementCompletedNtf);
        EventManager.AddL2UEventListener("L2U_AchievementUpdateNtf", OnHandleAchievementUpdateNtf);
    }

    private void OnDisable()
    {
        EventManager.RemoveL2UEventListener("L2U_AchievementCompletedNtf", OnHandleAchievementCompletedNtf);
        EventManager.RemoveL2UEventListener("L2U_AchievementUpdateNtf", OnHandleAchievementUpdateNtf);
    }

    /// <summary>
    /// A completion changes the list, the points and possibly both boxes, so each open box is
    /// rebuilt; closed boxes are left alone.
    /// </summary>
    private void OnHandleAchievementCompletedNtf()
    {
        Refresh();
        InitOverViewProgress();
        if (m_CompletedAchievementBox.gameObject.activeInHierarchy)
        {
            m_CompletedAchievementBox.ShowView();
        }
        if (m_RewardBox.gameObject.activeInHierarchy)
        {
            m_RewardBox.ShowView(GetRewardUnitList());
        }
    }

    private void OnHandleAchievementUpdateNtf()
    {
        Refresh();
    }

    private void Start()
    {
        // Gives the reward box a reference to this window.
        m_RewardBox.SetParent(this);
    }

    [SerializeField]
    private GameObject m_AchievementPanel;

    [SerializeField]
    private GameObject m_MedalPanel;

    /// <summary>
    /// Panel now shown; null until the first panel toggle switches one on.
    /// </summary>
    private GameObject m_CurrentPanel;

    public GameObject CurrentPanel
    {
        get { return m_CurrentPanel; }
        set { m_CurrentPanel = value; }
    }

    public void InitPanelToggle()
    {
        m_PanelToggleParent.SetActive(false);
        for (int i = 0; i < m_PanelToggles.Count; i++)
        {
            m_PanelToggles[i].isOn = false;
        }
        m_PanelToggles[0].isOn = true;
        m_PanelToggleParent.SetActive(true);
    }

    public void OnClickPanelToggle(Toggle toggle)
    {
        if (toggle.isOn)
        {
            int index = m_PanelToggles.IndexOf(toggle);
            if (index < 0)
            {
                return;
            }
            // Tab 0 shows the medal panel and tab 1 the achievement panel.
            if (index == 0 && CurrentPanel != m_MedalPanel)
            {
                SwitchPanel(m_MedalPanel);
            }
            else if (index == 1 && CurrentPanel != m_AchievementPanel)
            {
                SwitchPanel(m_AchievementPanel);
            }
        }
    }

    private void SwitchPanel(GameObject obj)
    {
        // The old panel is hidden first; obj must not be null.
        if(CurrentPanel!=null)
        {
            CurrentPanel.SetActive(false);
        }
        CurrentPanel = obj;
        CurrentPanel.SetActive(true);
    }
}

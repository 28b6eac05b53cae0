using System.Collections;
using Protocols;
using StaticData;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Body of the activity centre: a tab per group (shown while the group has an activity), a button
/// per activity of the chosen group, and the detail page of the chosen activity, picked by its
/// kind.
/// </summary>
public class ActivityContent : MonoBehaviour
{
    [SerializeField]
    private ActivityCenterCouple m_Couple;
    [SerializeField]
    private ActivityCenterShoppingStreet m_ShoppingStreet;
    [SerializeField]
    private ActivityCenterStarDance m_StarDance;
    [SerializeField]
    private ActivityCenterMallRecommend m_MallRecommend;
    [SerializeField]
    private ActivityChest m_Chest;
    [SerializeField]
    private ActivityOnlinePackage m_OnlinePackage;
    [SerializeField]
    private ActivitySevenDayTarget m_SevenDayTarget;
    [SerializeField]
    private ActivityOnlineReward m_OnlineReward;
    // One tab per ActivityGroupType, in its order.
    [SerializeField]
    private Button[] m_GroupTabs;
    [SerializeField]
    private RectTransform m_ActivityList;
    [SerializeField]
    private Button m_CloseBtn;

    private ActivityDetailBase[] m_Pages;
    private ActivityDetailBase m_CurPage;

    void Awake()
    {
        m_Pages = new ActivityDetailBase[] { m_Couple, m_ShoppingStreet, m_StarDance, m_MallRecommend, m_Chest, m_OnlinePackage, m_SevenDayTarget, m_OnlineReward };
        foreach (ActivityDetailBase page in m_Pages)
        {
            page.SetViewVisible(false);
        }
        for (int i = 0; i < m_GroupTabs.Length; i++)
        {
            ActivityGroupType group = (ActivityGroupType)i;
            m_GroupTabs[i].onClick.AddListener(() => StartCoroutine(SelectGroupType(group)));
        }
    }

    public void RefreshTabState()
    {
        for (int i = 0; i < m_GroupTabs.Length; i++)
        {
            m_GroupTabs[i].gameObject.SetActive(HasActivityOfGroup((ActivityGroupType)i));
        }
    }

    /// <summary>
    /// Lists the group's activities and shows the first of them.
    /// </summary>
    public IEnumerator SelectGroupType(ActivityGroupType group)
    {
        int firstId = ListGroup(group);
        SetViewVisible(true);
        yield return ShowView(firstId);
    }

    // Lists the group's activities, a button each; gives the first of them (0 if none).
    private int ListGroup(ActivityGroupType group)
    {
        foreach (Transform child in m_ActivityList)
        {
            Destroy(child.gameObject);
        }
        int firstId = 0;
        foreach (PlayerActivityStatus status in ActivityLogic.Instance.GetActivityData().GetAllActivityStatus())
        {
            int activityId = status.activityId;
            if (IsOfGroup(activityId, group))
            {
                Button btn = CommonUI.CreateChild<Button>(m_ActivityList, "Activity" + activityId);
                btn.gameObject.AddComponent<Text>().text = activityId.ToString();
                btn.onClick.AddListener(() => StartCoroutine(ShowView(activityId)));
                firstId = firstId == 0 ? activityId : firstId;
            }
        }
        return firstId;
    }

    public void ShowNewMessageView(ActivityGroupType group)
    {
        StartCoroutine(SelectGroupType(group));
    }

    public void ShowMallRecommendView(ActivityGroupType group)
    {
        StartCoroutine(SelectGroupType(group));
    }

    /// <summary>
    /// Shows the page of the activity's kind, if there is one, in place of the page shown; lists
    /// the activity's group first if the list lacks the activity (opened directly).
    /// </summary>
    public IEnumerator ShowView(int activityId)
    {
        ACTIVITY_TYPE type = ActivityLogic.Instance.GetActivityData().GetActivityTypeById(activityId);
        ActivityStaticData data = ActivityLogic.Instance.GetActivityData().GetActivityStaticDataById(activityId);
        if (data != null && m_ActivityList.Find("Activity" + activityId) == null)
        {
            ListGroup(data.Group);
        }
        if (m_CurPage != null)
        {
            m_CurPage.ClearCache();
            m_CurPage.SetViewVisible(false);
            m_CurPage = null;
        }
        SetViewVisible(true);
        foreach (ActivityDetailBase page in m_Pages)
        {
            if (type != ACTIVITY_TYPE.None && page.ActivityType == type)
            {
                m_CurPage = page;
                page.SetActivityId(activityId);
                page.SetViewVisible(true);
                page.InitUI();
            }
        }
        yield return null;
    }

    public void SetViewVisible(bool flag)
    {
        gameObject.SetActive(flag);
    }

    // The close button's: back to the world.
    public void OnCloseBtnClick()
    {
        UIManager.HideUI(EWndID.UI_ActivityCenter);
    }

    private bool HasActivityOfGroup(ActivityGroupType group)
    {
        return ActivityLogic.Instance.GetActivityData().GetAllActivityStatus().Exists(status => IsOfGroup(status.activityId, group));
    }

    private bool IsOfGroup(int activityId, ActivityGroupType group)
    {
        ActivityStaticData data = ActivityLogic.Instance.GetActivityData().GetActivityStaticDataById(activityId);
        return data != null && data.Group == group;
    }
}

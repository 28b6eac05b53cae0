/*
 * Builds the page's reward rows once, one for each OnlineRewardStaticData row whose ActivityId
 * matches the page's activity, keeping them in m_Elems. Each InitUI call, and each online reward
 * state notice event received while the page is enabled, sets every row from
 * ActivityData.OnlineRewardStates.
 */
using System.Collections.Generic;
using Protocols;
using StaticData;
using UnityEngine;

/// <summary>
/// Daily online reward page: a row per OnlineRewardStaticData row of the activity, each in the
/// state that the last state notice gave it.
/// </summary>
public class ActivityOnlineReward : ActivityDetailBase
{
    [SerializeField]
    private GameObject m_ElemPre;
    [SerializeField]
    private RectTransform m_ElemGroup;

    private readonly List<OnlineDayRewardElem> m_Elems = new List<OnlineDayRewardElem>();

    public override void InitUI()
    {
        // The rows are built only on the first InitUI, so showing the page again does not
        // duplicate them; the states are still refreshed every time.
        if (!m_HasInitUI)
        {
            m_HasInitUI = true;
            foreach (OnlineRewardStaticData data in StaticDataVisitor.Instance.GetDataEnumerator<OnlineRewardStaticData>())
            {
                if (data.ActivityId == m_ActivityId)
                {
                    GameObject row = Instantiate(m_ElemPre);
                    // Naming each row by its Id (for example Reward3) gives same-kind rows
                    // distinct names.
                    row.name = "Reward" + data.Id;
                    row.transform.SetParent(m_ElemGroup);
                    OnlineDayRewardElem elem = row.GetComponent<OnlineDayRewardElem>();
                    elem.InitUI(data);
                    m_Elems.Add(elem);
                }
            }
        }
        RefreshStates();
    }

    void OnEnable()
    {
        // The listener is added here and removed in OnDisable, so a hidden page stops refreshing
        // and showing it again does not add a second listener.
        EventManager.AddL2UEventListener("L2U_PlayerActivityOnlineRewardStateNtf", RefreshStates);
    }

    void OnDisable()
    {
        EventManager.RemoveL2UEventListener("L2U_PlayerActivityOnlineRewardStateNtf", RefreshStates);
    }

    // A row the notice does not name reads as CanNotGetReward.
    private void RefreshStates()
    {
        Dictionary<int, EOnlineRewardState> states = ActivityLogic.Instance.GetActivityData().OnlineRewardStates;
        foreach (OnlineDayRewardElem elem in m_Elems)
        {
            EOnlineRewardState state;
            states.TryGetValue(elem.m_OnlineRewardStaticData.Id, out state);
            elem.RefreshUI(state);
        }
    }
}

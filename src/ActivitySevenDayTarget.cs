/*
 * Builds one row per SevenDayTargetConf whose ActivityId matches this page's activity, the first
 * time InitUI runs. After that, every InitUI call repaints each row's state from
 * ActivityData.SevenDayTargetStates, and so does each L2U_PlayerActivitySevenDayTargetStateNtf
 * broadcast received while the page is enabled.
 */
using System.Collections.Generic;
using Net;
using Protocols;
using StaticData;
using UnityEngine;

/// <summary>
/// Seven-day target page: a row per goal (SevenDayTargetConf) of the activity, each in the state
/// that the last state notice gave it.
/// </summary>
public class ActivitySevenDayTarget : ActivityDetailBase
{
    [SerializeField]
    private GameObject m_ElemPre;
    [SerializeField]
    private RectTransform m_ElemGroup;

    private readonly List<ActivityElem7DaysTarget> m_Elems = new List<ActivityElem7DaysTarget>();

    public override void InitUI()
    {
        // Rows are built only on the first call, so later calls refresh states without adding
        // duplicate rows.
        if (!m_HasInitUI)
        {
            m_HasInitUI = true;
            foreach (SevenDayTargetConf conf in StaticDataVisitor.Instance.GetDataEnumerator<SevenDayTargetConf>())
            {
                if (conf.ActivityId == m_ActivityId)
                {
                    GameObject row = Instantiate(m_ElemPre);
                    // The row is named after the config id, for example Goal12 for Id 12.
                    row.name = "Goal" + conf.Id;
                    row.transform.SetParent(m_ElemGroup);
                    ActivityElem7DaysTarget elem = row.GetComponent<ActivityElem7DaysTarget>();
                    elem.RefreshUI(conf);
                    m_Elems.Add(elem);
                }
            }
        }
        RefreshStates();
    }

    void OnEnable()
    {
        // Listens only while enabled, and a notice that arrives while the page is hidden is not
        // applied by this listener.
        EventManager.AddL2UEventListener("L2U_PlayerActivitySevenDayTargetStateNtf", RefreshStates);
    }

    void OnDisable()
    {
        EventManager.RemoveL2UEventListener("L2U_PlayerActivitySevenDayTargetStateNtf", RefreshStates);
    }

    // A goal the notice does not name reads as UNOPENED.
    private void RefreshStates()
    {
        Dictionary<int, ACTIVITY_TARGET_STATUS_TYPE> states = ActivityLogic.Instance.GetActivityData().SevenDayTargetStates;
        foreach (ActivityElem7DaysTarget elem in m_Elems)
        {
            ACTIVITY_TARGET_STATUS_TYPE state;
            // TryGetValue leaves state at the enum's default value when the id is missing.
            states.TryGetValue(elem.SevenDayTargetConf.Id, out state);
            elem.RefreshUI(state);
        }
    }
}

/*
 * Fills the activity's description and its begin and end time texts from static data, once per
 * init cycle guarded by m_HasInitUI.
 */
using UnityEngine;
using UnityEngine.UI;
using StaticData;

public class ActivityCenterShoppingStreet : ActivityDetailBase
{
    [SerializeField]
    Text m_ActivityDescription;
    [SerializeField]
    Text m_TimeRange;

    public override void InitUI()
    {
        ActivityStaticData staticData = ActivityLogic.Instance.GetActivityData().GetActivityStaticDataById(m_ActivityId);
        if (m_HasInitUI == false)
        {
            m_HasInitUI = true;
            m_ActivityDescription.text = staticData.Description;
            m_TimeRange.text = staticData.BeginTime + " - " + staticData.EndTime;
        }
    }
}

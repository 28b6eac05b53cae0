/*
 * Fills the couple activity page text from the static data for m_ActivityId. The data is fetched
 * on every call, but the texts are written only once per instance because of m_HasInitUI.
 */
using UnityEngine;
using UnityEngine.UI;
using StaticData;

public class ActivityCenterCouple : ActivityDetailBase
{
    [SerializeField]
    private Text m_ActivityDescription;
    [SerializeField]
    private Text m_TimeRange;

    public override void InitUI()
    {
        ActivityStaticData data = ActivityLogic.Instance.GetActivityData().GetActivityStaticDataById(m_ActivityId);
        if (m_HasInitUI == false)
        {
            m_HasInitUI = true;

            m_ActivityDescription.text = data.Description;

            string[] timeArray = { "周一", "周二", "周三", "周四", "周五", "周六", "周日" };
            string[] timeRange = data.WeeklyActivity.Split(',');
            int beginDay;
            int endDay;
            // WeeklyActivity must be two day numbers from 1 to 7 separated by a comma. Min and max
            // order them, so "5,2" gives 周二 plus BeginTime, then " - ", then 周五 plus EndTime. Any
            // other form falls back to the two times alone.
            if(timeRange.Length == 2 && int.TryParse(timeRange[0], out beginDay) && int.TryParse(timeRange[1], out endDay))
            {
                string beginDayStr = timeArray[Mathf.Min(beginDay, endDay) - 1];
                string endDayStr = timeArray[Mathf.Max(beginDay, endDay) - 1];
                m_TimeRange.text = beginDayStr + data.BeginTime + " - " + endDayStr + data.EndTime;
            }
            else
            {
                m_TimeRange.text = data.BeginTime + " - " + data.EndTime;
            }                 
        }
    }
}

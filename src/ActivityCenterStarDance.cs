/*
 * Shows a star dance activity's description, time range and entry button. While the activity is
 * unopened, the button takes sprite index 1 and a countdown to the begin time is refreshed every
 * frame. Otherwise it takes sprite index 0 and the countdown is hidden. Status changes arrive
 * through an event listener held while enabled, and clicking either shows a tip or leaves the
 * activity center for the scene.
 */
using UnityEngine;
using UnityEngine.UI;

using System;
using Protocols;
using StaticData;

public class ActivityCenterStarDance : ActivityDetailBase
{
    [SerializeField]
    Text m_ActivityDescription;
    [SerializeField]
    Text m_TimeRange;
    [SerializeField]
    Text m_CountDownTime;
    [SerializeField]
    Image m_IntoButtonImg;
    [SerializeField]
    Sprite[] m_Sprites;

    public void OnClickIntoStarDance()
    {
        // Minutes until the stored begin time by server time; this is negative once the begin time
        // has passed.
        TimeSpan ts = ActivityLogic.Instance.GetActivityData().StarDanceData.BeginTime.Subtract(ServerTime.Instance.CurServerTime);
        if (ActivityLogic.Instance.GetActivityData().GetActivityStatusByType(ActivityType).activityStatus
            == ACTIVITY_STATUS_TYPE.UNOPENED)
        {
            // An unopened activity starting within ten minutes gets the opening-soon tip; any
            // other unopened time gets the not-open tip.
            if (ts.TotalMinutes >= 0.0d && ts.TotalMinutes <= 10.0d)
            {
                CommonUI.Instance.BubbleTips.Push(SystemTips.GetTipsContent("StarDance_OpeningSoon"), false);
            }
            else
            {
                CommonUI.Instance.BubbleTips.Push(SystemTips.GetTipsContent("Activity_StarDanceNotOpen"), false);
            }
        }
        else if (GlobalDefine.s_CurPlayerLocation == EPlayerLocation.Scene)
        {
            UIManager.HideUI(EWndID.UI_ActivityCenter);
            
            WorldScene scene = MSceneBehaviour.Current.GetComponent<WorldScene>();
            if (scene != null)
            {
                scene.ResetCamera(EWndID.UI_StarDance, true);
            }
            SetViewVisible(false);
        }
    }

    public override void InitUI()
    {
        ActivityStaticData staticData = ActivityLogic.Instance.GetActivityData().GetActivityStaticDataById(m_ActivityId);
        if (m_HasInitUI == false)
        {
            m_HasInitUI = true;
            m_ActivityDescription.text = staticData.Description;
            m_TimeRange.text = staticData.BeginTime + " - " + staticData.EndTime;
        }
        // Runs on every InitUI, not only the first, so the button state follows the current
        // status.
        RefreshButtonAndTime();
    }

    void OnEnable()
    {
        // The listener is paired with its removal in OnDisable, so status notices refresh the view
        // only while it is enabled.
        EventManager.AddL2UEventListener("L2U_Activity_PlayerActivityListStateNtf", RefreshButtonAndTime);
    }

    void OnDisable()
    {
        EventManager.RemoveL2UEventListener("L2U_Activity_PlayerActivityListStateNtf", RefreshButtonAndTime);
    }

    void RefreshButtonAndTime()
    {
        if (ActivityLogic.Instance.GetActivityData().GetActivityStatusByType(ActivityType).activityStatus
            == ACTIVITY_STATUS_TYPE.UNOPENED)
        {
            m_IntoButtonImg.sprite = m_Sprites[1];
            m_CountDownTime.gameObject.SetActive(true);
            RefreshTime();
        }
        else
        {
            m_IntoButtonImg.sprite = m_Sprites[0];
            m_CountDownTime.gameObject.SetActive(false);
        }
    }

    void Update()
    {
        RefreshTime();
    }

    /// <summary>
    /// Splits the remaining seconds into hours, minutes and seconds; 3725 seconds gives 1, 2 and 5.
    /// Once the begin time is reached, the countdown text is hidden instead.
    /// </summary>
    void RefreshTime()
    {
        TimeSpan countDownTime = ActivityLogic.Instance.GetActivityData().StarDanceData.BeginTime.Subtract(
            ServerTime.Instance.CurServerTime);
        double seconds = countDownTime.TotalSeconds;

        if (seconds > 0.0d)
        {
            int hour = (int)seconds / 3600;
            int min = ((int)seconds - hour * 3600) / 60;
            int sec = (int)seconds - hour * 3600 - min * 60;

            m_CountDownTime.text = SystemTips.GetTipsContent("All_HHMMSS", hour.ToString(), min.ToString(), sec.ToString());
        }
        else
        {
            m_CountDownTime.gameObject.SetActive(false);
        }
    }
}

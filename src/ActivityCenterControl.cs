/*
 * Opens the activity center window and decides which page to show first. ReadyToShow starts a
 * coroutine that waits, frame by frame, until activity status data exists. It then refreshes the
 * content tabs, attaches the shared item detail and buff tip views to this window's canvas, and
 * runs the base show logic. The announcement list is hidden on every path, and
 * ActivityLogic.m_HasFirstOpen is set after the first-open choice so later openings skip it.
 * AlreadyHide frees the shared views and hides both panels.
 */
using System.Collections;
using System.Collections.Generic;
using Protocols;
using StaticData;
using UnityEngine;

public class ActivityCenterControl : UIWindow
{
    [SerializeField]
    private ActivityAnnouncement m_Announcement;
    [SerializeField]
    private ActivityContent m_ActivityContent;

    protected override void ReadyToShow(object uiData)
    {
        StartCoroutine(ReadyToShow_Routine(uiData));
    }

    private IEnumerator ReadyToShow_Routine(object uiData)
    {
        // Polls once per frame, so base.ReadyToShow is not reached until at least one activity
        // status is present.
        while (ActivityLogic.Instance.GetActivityData().GetAllActivityStatus().Count == 0)
        {
            yield return null;
        }
        m_ActivityContent.RefreshTabState();

        CommonUI.Instance.ItemDetailView.AttachTo(UICanvas.transform, true);
        CommonUI.Instance.BuffTips.AttachTo(UICanvas.transform, true);

        base.ReadyToShow(uiData);

        var uiDataDic = uiData as Dictionary<string, int>;
        // A Dictionary<string, int> containing a SelectedActivity key opens that activity
        // directly, ahead of every other rule.
        if (uiDataDic != null && uiDataDic.ContainsKey("SelectedActivity"))
        {
            m_Announcement.SetViewVisible(false);
            StartCoroutine(m_ActivityContent.ShowView(uiDataDic["SelectedActivity"]));
        }
        else
        {
            var restTask = QuestLogic.Instance.GetQuestInfoBodyByTemplateId(148);
            // If quest template 148 exists and its status is not committed, the seven-day target
            // page is preferred.
            if (restTask != null && restTask.Status != (int)QuestStatus.QUEST_STATUS_COMMIT)
            {
                m_Announcement.SetViewVisible(false);
                var selectActivityid = ActivityLogic.Instance.GetActivityData().GetActivityIdByType(ACTIVITY_TYPE.SevenDayTarget);

                //新开服七天目标活动未开启，且第一次打开活动中心
                if (selectActivityid == 0 && !ActivityLogic.Instance.m_HasFirstOpen)
                {
                    m_ActivityContent.ShowNewMessageView(ActivityGroupType.News);
                    ActivityLogic.Instance.m_HasFirstOpen = true;
                }
                else
                {
                    // An id of 0 also reaches this call once the first opening has already
                    // happened.
                    StartCoroutine(m_ActivityContent.ShowView(selectActivityid));
                }
            }
            else
            {
                m_Announcement.SetViewVisible(false);

                // On the first opening, mall recommend is shown if its status is not closed,
                // otherwise news. Later openings show mall recommend only while a cache exists,
                // and the Limit group otherwise.
                if (!ActivityLogic.Instance.m_HasFirstOpen)
                {
                    var status = ActivityLogic.Instance.GetActivityData().GetActivityStatusByType(ACTIVITY_TYPE.MallRecommend);
                    if (!ActivityLogic.Instance.IsActivityClose(status))
                    {
                        m_ActivityContent.ShowMallRecommendView(ActivityGroupType.MallRecommend);
                    }
                    else
                    {
                        m_ActivityContent.ShowNewMessageView(ActivityGroupType.News);
                    }

                    ActivityLogic.Instance.m_HasFirstOpen = true;
                }
                else if(ActivityLogic.Instance.GetActivityData().MallRecommendCache != null)
                {
                    m_ActivityContent.ShowMallRecommendView(ActivityGroupType.MallRecommend);
                }
                else
                {
                    StartCoroutine(m_ActivityContent.SelectGroupType(ActivityGroupType.Limit));
                }
            }
        }
    }

    protected override void AlreadyHide()
    {
        CommonUI.Instance.ItemDetailView.Free();
        CommonUI.Instance.BuffTips.Free();
        base.AlreadyHide();
        // Both panels are hidden after the base hide, so the next ReadyToShow decides their
        // visibility again.
        m_Announcement.SetViewVisible(false);
        m_ActivityContent.SetViewVisible(false);
    }
}

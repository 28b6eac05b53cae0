/*
 * Shows the list of activity announcement tabs and reports which one the player picks. ShowView is
 * a coroutine that reuses the pooled ActivityAnnouncementItem tabs in m_ItemList and creates more
 * from the prefab when there are more activities than tabs. It then hides the leftover tabs,
 * scrolls the layout back to the top and finally shows the panel. Each tab keeps a back-reference
 * to this component, and its clicks reach OnAnnouncementClickAction, which is assigned from
 * outside.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Protocols;
using UnityEngine;

public class ActivityAnnouncement: MonoBehaviour
{
    [SerializeField]
    private GameObject m_ActivityListLayout;
    [SerializeField]
    private GameObject m_AnnouncementItemPreb;
    [SerializeField]
    private GameObject m_InformationViewPreb;

    /// <summary>
    /// Pool of tabs in creation order. It only grows, and entries beyond the current activity count
    /// are hidden rather than destroyed.
    /// </summary>
    private readonly List<ActivityAnnouncementItem> m_ItemList = new List<ActivityAnnouncementItem>();

    public Action<int> OnAnnouncementClickAction { get; set; }

    public IEnumerator ShowView(List<PlayerActivityStatus> activityInfoList)
    {
        if (activityInfoList != null&& activityInfoList.Count!=0)
        {
            // The count is taken before any tabs are created, so the hide step can compare against
            // the old size. With 5 pooled tabs and 3 activities, tabs 3 and 4 are hidden; with 2
            // tabs and 4 activities, nothing is hidden.
            int currentCount = m_ItemList.Count;
            var itor = CreateOrReuseActivityTab(activityInfoList);
            // Steps the inner routine by hand and pauses one frame per step. InitItem yields once,
            // so each activity costs one frame: 3 activities take 3 frames.
            while (itor.MoveNext())
            {
                yield return null;
            }
            HideUselessActivityTab(currentCount, activityInfoList.Count);
            BackToTop();
        }
        else
        {
            // A null or empty list hides every tab, but the routine still waits a frame and then
            // shows the panel.
            HideAllActivityTab();
            yield return null;
        }
        SetViewVisible(true);
    }

    public void OnCloseBtnClick()
    {
       
        // Closing only acts while the panel is active, and the world camera is reset only when the
        // current scene has a WorldScene component.
        if (gameObject.activeSelf)
        {
            WorldScene worldScene = MSceneBehaviour.Current.GetComponent<WorldScene>();
            if (worldScene != null)
            {
                worldScene.ResetCamera(EWndID.UI_World, true);
            }
            UIManager.HideUI(EWndID.UI_ActivityCenter);
            
        }
    }

    public void OnSelectActivity(int activityId)
    {
      
        // Nothing happens when no handler has been assigned.
        if (OnAnnouncementClickAction != null)
        {
            OnAnnouncementClickAction(activityId);
        }
     
    }

    public void SetViewVisible(bool flag)
    {
        gameObject.SetActive(flag);
    }

    private IEnumerator CreateOrReuseActivityTab(List<PlayerActivityStatus> activityInfoList)
    {
        int currentCount = m_ItemList.Count;
        for (int i = 0; i < activityInfoList.Count; i++)
        {
            ActivityAnnouncementItem item;
            if (i < currentCount)
            {
                item = m_ItemList[i];
            }
            else
            {
                GameObject itemObj = Instantiate(m_AnnouncementItemPreb);
                // SetParent keeps the world transform, so scale and local position are reset
                // afterwards to seat the tab inside the layout.
                itemObj.transform.SetParent(m_ActivityListLayout.transform);
                itemObj.transform.localScale = Vector3.one;
                itemObj.transform.localPosition = Vector3.zero;
                item = itemObj.GetComponent<ActivityAnnouncementItem>();
                m_ItemList.Add(item);
            }
            // If the prefab lacks ActivityAnnouncementItem, GetComponent returns null and that
            // entry is not initialised.
            if (item != null)
            {
                var itor = item.InitItem(activityInfoList[i], this);
                item.SetViewVisible(true);
                while (itor.MoveNext())
                {
                    yield return null;
                }
            }
        } 
    }

    private void HideUselessActivityTab(int tabCount, int activityCount)
    {
        if (activityCount < tabCount)
        {
            for (int i = activityCount; i < tabCount; i++)
            {
                ActivityAnnouncementItem item = m_ItemList[i];
                item.SetViewVisible(false);
            }
        }
    }

    private void HideAllActivityTab()
    {
        for (int i = 0; i < m_ItemList.Count; i++)
        {
            m_ItemList[i].SetViewVisible(false);
        }
    }

    private void BackToTop()
    {
        RectTransform trans = m_ActivityListLayout.GetComponent<RectTransform>();
        // Resets only the vertical offset to 0 and keeps x, so the list scrolls back to its first
        // tab.
        trans.anchoredPosition3D = new Vector3(trans.anchoredPosition3D.x, 0, 0);
    }
}

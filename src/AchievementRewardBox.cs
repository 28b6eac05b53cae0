/*
 * Lists achievement rewards in a pooled set of item views under a layout. ShowView sorts the given
 * units and fills one AchievementRewardItem per unit, reusing earlier instances and making more
 * from the prefab as needed. It then hides the leftover views and shows the box. Each item gets
 * GoAchievement as its callback, which passes the id on to the AchievementUIControl given through
 * SetParent, so SetParent must run before any item is clicked.
 */
using Protocols;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class AchievementRewardBox : MonoBehaviour
{
    [SerializeField]
    GameObject m_RewardItemPreb;

    [SerializeField]
    Transform m_Layout;
    AchievementUIControl m_UIControl;
    /// <summary>
    /// Pool of item views, indexed like the sorted list; it only grows and entries are never
    /// removed.
    /// </summary>
    List<AchievementRewardItem> m_ItemList = new List<AchievementRewardItem>();
    public void SetParent(AchievementUIControl parent)
    {
        m_UIControl = parent;
    }

    public void ShowView(List<AchievementUnit> unitList)
    {

        // A null list returns at once, leaving the box and its items as they were.
        if (null == unitList)
        {
            return;
        }

        // The list passed in is sorted in place. A Completed entry goes after one with the default
        // flag value; otherwise lower priority comes first, then lower achievementId. Example: a1
        // (Completed, priority 1) against a2 (default, priority 5) returns 1, so a2 comes first
        // despite its larger priority.
        unitList.Sort(delegate (AchievementUnit a1, AchievementUnit a2)
        {
            if (a1.flag == EAchievementFlag.Completed && a2.flag == default(EAchievementFlag))
            {
                return 1;
            }
            if (a1.flag == default(EAchievementFlag) && a2.flag == EAchievementFlag.Completed)
            {
                return -1;
            }
            if (a1.priority != a2.priority)
            {
                return a1.priority-a2.priority;
            }

            return a1.achievementId - a2.achievementId;
        });


        AchievementRewardItem tempItem;
        for (int i = 0; i < unitList.Count; i++)
        {
            if (i < m_ItemList.Count)
            {
                tempItem = m_ItemList[i];
            }
            else
            {
                // New views are parented to m_Layout, and GlobalFunc.InitialRectTransform resets
                // their RectTransform.
                GameObject tempGo = Instantiate(m_RewardItemPreb);
                tempGo.transform.SetParent(m_Layout);
                GlobalFunc.InitialRectTransform(tempGo.GetComponent<RectTransform>());
                tempItem = tempGo.GetComponent<AchievementRewardItem>();
                m_ItemList.Add(tempItem);
            }
            tempItem.ShowView(unitList[i], GoAchievement);
        }

        // Surplus views stay in the pool and are only hidden, ready for a longer list next time.
        if (unitList.Count < m_ItemList.Count)
        {
            for (int i = unitList.Count; i < m_ItemList.Count; i++)
            {
                m_ItemList[i].HideView();
            }
        }
        gameObject.SetActive(true);
    }

    public void HideView()
    {
        gameObject.SetActive(false);
    }

    public void OnClickCloseBtn()
    {
        HideView();
    }

    void GoAchievement(int id)
    {
        m_UIControl.GoCurAchievement(id);
    }
}

/*
 * Lists completed achievements newest first and reuses row objects between openings. ShowView
 * rebuilds the units from the logic layer's completed list each time, fills existing rows by
 * position, creates rows from the prefab only when more are needed and hides the surplus.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class CompleteAchievementBox : MonoBehaviour
{
    [SerializeField]
    private GameObject m_CompletedAchievementPreb;
    [SerializeField]
    private Transform m_Parent;

    private List<AchievementTipItemBase> m_ItemList = new List<AchievementTipItemBase>();
    public void ShowView()
    {
        List<Protocols.AchievementItem> achievementItmes = AchievementLogic.Instance.CompleteAchieves;
        List<AchievementUnit> unitList = new List<AchievementUnit>();
        for (int i = 0; i < achievementItmes.Count; i++)
        {
            AchievementUnit unit = new AchievementUnit(achievementItmes[i]);
            unitList.Add(unit);
        }
        // Returns 1 whenever a1's date is not later than a2's, so later dates sort first and equal
        // dates never compare as equal.
        unitList.Sort((AchievementUnit a1, AchievementUnit a2) => a1.completeDate.CompareTo(a2.completeDate) <= 0 ? 1 : -1);

        for (int i = 0; i < unitList.Count; i++)
        {
            AchievementTipItemBase item;
            if (i < m_ItemList.Count)
            {
                item = m_ItemList[i];
            }
            else
            {
                GameObject obj = Instantiate(m_CompletedAchievementPreb);
                obj.transform.SetParent(m_Parent);
                GlobalFunc.InitialRectTransform(obj.GetComponent<RectTransform>());
                item = obj.GetComponent<AchievementTipItemBase>();
                m_ItemList.Add(item);
            }

            item.ShowView(unitList[i]);
        }

        // Example: five rows and three completions leave rows 3 and 4 hidden, not destroyed.
        if (achievementItmes.Count < m_ItemList.Count)
        {
            for (int i = achievementItmes.Count; i < m_ItemList.Count; i++)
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

}

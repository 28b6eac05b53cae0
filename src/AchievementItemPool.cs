using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Achievement rows and tips by type: each prefab makes the items of its AchievementType under
/// root; freed items wait hidden under cache for reuse.
/// </summary>
public class AchievementItemPool
{
    private Transform m_Root;
    private Transform m_Cache;
    private Dictionary<AchievementType, GameObject> m_Prefabs = new Dictionary<AchievementType, GameObject>();
    private List<AchievementTipItemBase> m_FreeItems = new List<AchievementTipItemBase>();

    public AchievementItemPool(Transform root, Transform cache, GameObject[] prefabs)
    {
        m_Root = root;
        m_Cache = cache;
        for (int i = 0; i < prefabs.Length; i++)
        {
            AchievementType type = prefabs[i].GetComponent<AchievementTipItemBase>().AchievementType;
            if (!m_Prefabs.ContainsKey(type))
            {
                m_Prefabs.Add(type, prefabs[i]);
            }
        }
    }

    /// <summary>
    /// Null when no prefab shows the type.
    /// </summary>
    public AchievementTipItemBase GetAchievementItem(AchievementType type)
    {
        AchievementTipItemBase item = m_FreeItems.Find(free => free.AchievementType == type);
        if (item != null)
        {
            m_FreeItems.Remove(item);
        }
        else if (m_Prefabs.ContainsKey(type))
        {
            GameObject obj = Object.Instantiate(m_Prefabs[type]) as GameObject;
            item = obj.GetComponent<AchievementTipItemBase>();
        }
        else
        {
            return null;
        }
        item.transform.SetParent(m_Root);
        GlobalFunc.InitialRectTransform(item.GetComponent<RectTransform>());
        return item;
    }

    public void FreeAchievementItem(AchievementTipItemBase item)
    {
        if (m_FreeItems.Contains(item))
        {
            return;
        }
        item.HideView();
        item.transform.SetParent(m_Cache);
        m_FreeItems.Add(item);
    }

    /// <summary>
    /// Destroys the free items; items in use are the caller's.
    /// </summary>
    public void Clear()
    {
        for (int i = 0; i < m_FreeItems.Count; i++)
        {
            Object.Destroy(m_FreeItems[i].gameObject);
        }
        m_FreeItems.Clear();
    }
}

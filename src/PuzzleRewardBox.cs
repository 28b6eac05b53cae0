using System;
using System.Collections.Generic;
using Protocols;
using UnityEngine;

/// <summary>
/// Box of prizes won. It starts hidden, as its prefab has it; ShowBox shows as many prizes as it
/// has slots and takes them off the list.
/// </summary>
public class PuzzleRewardBox : MonoBehaviour
{
    [SerializeField] private CommonItemBrief[] m_Items;

    private bool m_Shown = false;

    void Awake()
    {
        gameObject.SetActive(m_Shown);
    }

    public void ShowBox(List<ItemAddInfo> rewards)
    {
        for (int i = 0; i < m_Items.Length; i++)
        {
            m_Items[i].SetViewVisible(i < rewards.Count);
            if (i < rewards.Count)
            {
                m_Items[i].InitItem(new CommonItemInfo { ItemId = rewards[i].itemId, Count = rewards[i].count, LeftTime = rewards[i].leftTime }, true, true);
            }
        }
        rewards.RemoveRange(0, Math.Min(m_Items.Length, rewards.Count));
        m_Shown = true;
        gameObject.SetActive(true);
    }
}

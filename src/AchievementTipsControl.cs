/*
 * Queues achievement protocol items and shows them as popup tips taken from a pool by achievement
 * type. Push only adds to the queue. Update takes the oldest item when the player is outside the
 * dance and wedding scenes, login has succeeded, and more than half a second of server time has
 * passed since the last tip. At most three tips are listed as visible; at the limit, the oldest is
 * freed before a new one is shown. Each tip calls FinishItem when its fade ends, which frees it
 * and drops it from the visible list.
 */
using Protocols;
using System;
using System.Collections.Generic;
using UnityEngine;
public class AchievementTipsControl : MonoBehaviour
{
    [SerializeField]
    private Transform m_RootNode;
    [SerializeField]
    private Transform m_CacheNode;
    [SerializeField]
    private GameObject[] m_ItemPrebs;
    private AchievementItemPool m_ItemPool;
    /// <summary>
    /// Visible tips in display order; index 0 is the oldest and the first to be evicted.
    /// </summary>
    private List<AchievementTipItemBase> m_RootNodeList = new List<AchievementTipItemBase>();
    private List<Protocols.AchievementItem> m_Showlist = new List<Protocols.AchievementItem>();
    /// <summary>
    /// MinValue makes the first interval check pass at once.
    /// </summary>
    private DateTime m_LastTipTime = DateTime.MinValue;
    private readonly int m_MaxQuantity = 3;
    private readonly float m_IntervalTime = 0.5f;

    public void Push(Protocols.AchievementItem item)
    {
        m_Showlist.Add(item);
    }
    public void ClearAllTips()
    {
        m_Showlist.Clear();
        // The tips still listed as visible are destroyed with Destroy rather than returned to the
        // pool.
        m_ItemPool.Clear();
        for (int i = 0; i < m_RootNodeList.Count; i++)
        {
            AchievementTipItemBase item = m_RootNodeList[i];
            Destroy(item.gameObject);
        }
        m_RootNodeList.Clear();
    }
    #region unity
    void Update()
    {
        if (CanShow() && m_Showlist.Count > 0 && LoginLogic.loginLogic.IsLoginSuccess)
        {
            DateTime curTime = ServerTime.Instance.CurServerTime;
            // Strictly more than 0.5 s, measured on ServerTime's clock rather than the local
            // clock.
            if (curTime.Subtract(m_LastTipTime).TotalSeconds > m_IntervalTime)
            {
                if (m_RootNodeList.Count >= m_MaxQuantity)
                {
                    // Frees the oldest tip and removes it from the list, so the count returns to
                    // three once the new tip is added.
                    FinishItem(m_RootNodeList[0]);
                }
                //从队列中获取首个成就提示
                Protocols.AchievementItem item = m_Showlist[0];
                // Remove deletes the first matching entry, which is the head that was just read.
                m_Showlist.Remove(item);
                AchievementUnit itemUnit = new AchievementUnit(item);
                AchievementTipItemBase newTipItem = m_ItemPool.GetAchievementItem(itemUnit.achievementType);
                // FinishItem is the completion callback, so a tip that fades out on its own is
                // freed and unlisted in the same way as an evicted one.
                newTipItem.ShowTip(FinishItem, itemUnit);

                m_RootNodeList.Add(newTipItem);
                m_LastTipTime = curTime;
            }
        }
    }
    private void Awake()
    {
        // Kept across scene loads, so queued tips outlive scene changes.
        UnityEngine.Object.DontDestroyOnLoad(this);
        m_ItemPool = new AchievementItemPool(m_RootNode, m_CacheNode, m_ItemPrebs);
    }
    #endregion

    private bool CanShow()
    {
        return GlobalDefine.s_CurPlayerLocation != EPlayerLocation.DANCESCENE && GlobalDefine.s_CurPlayerLocation != EPlayerLocation.WEDDINGSCENE;
    }
    private void FinishItem(AchievementTipItemBase item)
    {
        m_ItemPool.FreeAchievementItem(item);
        // The Contains check lets FinishItem run for an item that is no longer in the list.
        if (m_RootNodeList.Contains(item))
        {
            m_RootNodeList.Remove(item);
        }
    }
}

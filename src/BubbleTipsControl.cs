/*
 * Floats short text bubbles upward, one at a time, from a queue. Push accepts text only outside
 * the dance and wedding scenes, unless forced (the list overload has no force option), and wakes
 * the loop. Update shows the head of the queue once at least m_Interval seconds of local time have
 * passed since the last bubble, and clears m_Processing when the queue is empty. Each bubble is
 * taken from a BubbleTipsPool, given its text, moved from the bottom marker to the top marker by a
 * TipItem, and handed back to the pool by the completion callback.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class BubbleTipsControl : MonoBehaviour
{
    #region member variables
    /// <summary>
    /// 提示底部坐标
    /// </summary>
    [SerializeField]
    private RectTransform m_Bottom;

    /// <summary>
    /// 动画播放时长
    /// </summary>
    [SerializeField]
    private float m_Duration;

    /// <summary>
    /// 泡泡对象池对象初始化数量
    /// </summary>
    [SerializeField]
    private int m_InitItemCount;

    /// <summary>
    /// 消息提示之间的时间间隔
    /// </summary>
    [SerializeField]
    private float m_Interval;

    /// <summary>
    /// 预设体
    /// </summary>
    [SerializeField]
    private GameObject m_TipItemPreb;

    /// <summary>
    /// 提示顶部坐标
    /// </summary>
    [SerializeField]
    private RectTransform m_Top;

    private Transform m_Transform;

    /// <summary>
    /// 对象池
    /// </summary>
    private BubbleTipsPool m_BubbleTipsPool;

    /// <summary>
    /// 上一个提示产生的时间
    /// </summary>
    private DateTime m_LastTipTime;

    /// <summary>
    /// 处理中
    /// </summary>
    private bool m_Processing;

    /// <summary>
    /// 提示内容
    /// </summary>
    private readonly List<string> m_TipsStrList = new List<string>();
    #endregion

    #region interface
    /// <summary>
    /// Messages pushed in the dance or wedding scene are dropped rather than deferred, unless
    /// isForceShow is set.
    /// </summary>
    public void Push(string tip, bool isForceShow = false)
    {
        if (CanShowView() || isForceShow)
        {
            m_TipsStrList.Add(tip);
            m_Processing = true;
        }
    }

    public void Push(List<string> tipsList)
    {
        if (CanShowView())
        {
            m_TipsStrList.AddRange(tipsList);
            m_Processing = true;
        }
    }

    public void SetVisible(bool flag)
    {
        gameObject.SetActive(flag);
    }

    public void ClearAllTips()
    {
        m_TipsStrList.Clear();
        m_Processing = false;
    }
    #endregion

    private void ShowTip(string tip)
    {
        // 从对象池里取一个object出来
        var tipObj = m_BubbleTipsPool.GetOne();
        Text text = tipObj.GetComponentInChildren<Text>();
        text.text = tip;

        // 动画
        TipItem tipItem = tipObj.GetComponent<TipItem>() ?? tipObj.AddComponent<TipItem>();
        if (tipItem != null)
        {
            // The move runs between the two markers' local positions with the literal 2 passed in;
            // the callback returns the object to the pool.
            tipItem.StartMove(m_Bottom.localPosition, m_Top.localPosition, false, 2, () =>
            {
                // 动画播完之后还会放回到对象池
                m_BubbleTipsPool.FreeOne(tipObj);
            }, true);
        }
    }

    #region unity functions
    private void Awake()
    {
        UnityEngine.Object.DontDestroyOnLoad(this);
        m_Transform = transform;

        m_Processing = false;
        m_LastTipTime = DateTime.MinValue;
        // The pool creates m_InitItemCount objects up front under this transform, placed at the
        // bottom marker's position.
        m_BubbleTipsPool = new BubbleTipsPool(m_TipItemPreb, m_Bottom.localPosition, m_Transform, m_InitItemCount);
    }

    private void Update()
    {
        if (m_Processing)
        {
            if (m_TipsStrList.Count > 0)
            {
                DateTime current = DateTime.Now;
                // Local clock, inclusive comparison, and at most one bubble per frame; with
                // m_Interval at 0.5, three queued messages appear at about 0, 0.5 and 1.0 s.
                if (current.Subtract(m_LastTipTime).TotalSeconds >= m_Interval)
                {
                    ShowTip(m_TipsStrList[0]);
                    // The head is removed only after ShowTip has used its text.
                    m_TipsStrList.RemoveAt(0);
                    m_LastTipTime = current;
                }
            }
            else
            {
                m_Processing = false;
            }
        }
    }
    #endregion

    private bool CanShowView()
    {
        return GlobalDefine.s_CurPlayerLocation != EPlayerLocation.DANCESCENE && GlobalDefine.s_CurPlayerLocation != EPlayerLocation.WEDDINGSCENE;
    }
}

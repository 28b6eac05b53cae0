/*
 * Lets the player adjust a timing offset in 10 ms steps within about -1000 to 1000, either by
 * single taps or by holding a button, and sends the result to the server. ShowView loads the
 * current value from PlayerSettingsLogic. Every change goes through SetOffsetText, which writes
 * the value back to PlayerSettingsLogic at once and updates the label. A held button drives one
 * ChangeOffset coroutine that keeps running while that button's down flag is set, and the up
 * handlers end it by clearing the flag. OnClickSaveBtn only sends the current value in a
 * PlayerOffsetReq.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using Protocols;

/// <summary>
/// 矫正音准偏移
/// </summary>
public class CorrectOffsetView : MonoBehaviour
{
    /// <summary>
    /// 当前偏移
    /// </summary>
    [SerializeField]
    Text                m_CurOffsetText;

    /// <summary>
    /// Current offset in milliseconds. Every path that changes it steps it by 10, except the reset
    /// to 0.
    /// </summary>
    private int         m_CurOffset;                    // 每标注一次偏移量
    private int         m_MaxOffset = 1000;             // 最大偏移1秒 1000ms
    private int         m_MinOffset = -1000;            // 最小偏移1秒 1000ms

    private bool        m_IsReduceBtnDown = false;      // 减按钮是否按下
    private bool        m_IsAddBtnDown = false;         // 加按钮是否按下

    private Coroutine   m_ChangeOffsetCoroutine;        // 协程

    /// <summary>
    /// 显示界面
    /// </summary>
    public void ShowView()
    {
        m_CurOffset = PlayerSettingsLogic.Instance.IntonationOffset;
        SetOffsetText();
        gameObject.SetActive(true);
    }

    /// <summary>
    /// 隐藏界面
    /// </summary>
    public void HideView()
    {
        gameObject.SetActive(false);
    }

    /// <summary>
    /// 点击减按钮按下事件
    /// </summary>
    public void OnClickReduceBtnDown()
    {
        // Clearing the other flag makes a repeat loop running for the add button end on its next
        // frame, so only one direction repeats at a time.
        m_IsReduceBtnDown = true;
        m_IsAddBtnDown = false;

        // Stopping the previous coroutine keeps two repeat loops from stepping the offset on the
        // same frames.
        if (m_ChangeOffsetCoroutine != null)
        {
            StopCoroutine(m_ChangeOffsetCoroutine);
        }

        m_ChangeOffsetCoroutine = StartCoroutine(ChangeOffset(false));
    }

    /// <summary>
    /// 点击加按钮按下事件
    /// </summary>
    public void OnClickAddBtnDown()
    {
        m_IsAddBtnDown = true;
        m_IsReduceBtnDown = false;

        if (m_ChangeOffsetCoroutine != null)
        {
            StopCoroutine(m_ChangeOffsetCoroutine);
        }
        
        m_ChangeOffsetCoroutine = StartCoroutine(ChangeOffset(true));
    }

    /// <summary>
    /// 点击保存按钮
    /// </summary>
    public void OnClickSaveBtn()
    {
        PlayerOffsetReq req = new PlayerOffsetReq();
        req.offsetValue = m_CurOffset;
        ClientNet.SendMessage(req);
    }

    /// <summary>
    /// 减按钮按钮弹起事件
    /// </summary>
    public void OnClickReduceBtnUp()
    {
        m_IsReduceBtnDown = false;
    }

    /// <summary>
    /// 点击减按钮
    /// </summary>
    public void OnClickReduceBtn()
    {
        // The bound is checked before the step, so a value already at or below -1000 is not
        // lowered. From -990 one step gives -1000, and the next step is refused.
        if (m_CurOffset > m_MinOffset)
        {
            m_CurOffset -= 10;
            SetOffsetText();
        }
    }

    /// <summary>
    /// 点击加按钮
    /// </summary>
    public void OnClickAddBtn()
    {
        if (m_CurOffset < m_MaxOffset)
        {
            m_CurOffset += 10;
            SetOffsetText();
        }
    }

    /// <summary>
    /// 加按钮弹起事件
    /// </summary>
    public void OnClickAddBtnUp()
    {
        m_IsAddBtnDown = false;
    }

    /// <summary>
    /// 点击恢复按钮
    /// </summary>
    public void OnClickRecoveryBtn()
    {
        m_CurOffset = 0;
        SetOffsetText();
    }

    /// <summary>
    /// 设置Text文本
    /// </summary>
    private void SetOffsetText()
    {
        // This writes to the shared setting on every change, not only on save, so other readers
        // see the new offset right away.
        PlayerSettingsLogic.Instance.IntonationOffset = m_CurOffset;
        m_CurOffsetText.text = m_CurOffset.ToString();
    }

    /// <summary>
    /// 更改偏移
    /// </summary>
    private IEnumerator ChangeOffset(bool isAdd)
    {
        // The first repeat step only fires after 0.5 s of holding, so a shorter press changes
        // nothing through this loop.
        float startInterval = 0.5f;     // 开始的时间
        float minInterval = 0.1f;       // 最小时间
        float time = 0;
        float totalTime = 0;

        while ((isAdd && m_IsAddBtnDown) || (!isAdd && m_IsReduceBtnDown))
        {
            time += Time.deltaTime;
            totalTime += Time.deltaTime;
            // After more than 2 s of holding, the interval drops straight to minInterval: 0.5 -
            // 0.1 = 0.4, then Mathf.Min(0.1, 0.4) = 0.1. From then on a step comes every 0.1 s.
            if (totalTime > 2 && startInterval > minInterval)
            {
                startInterval -= 0.1f;
                startInterval = Mathf.Min(minInterval, startInterval);
            }
            if (time >= startInterval)
            {
                if (isAdd)
                {
                    if (m_CurOffset < m_MaxOffset)
                    {
                        m_CurOffset += 10;
                        SetOffsetText();
                    }

                }
                else
                {
                    if (m_CurOffset > m_MinOffset)
                    {
                        m_CurOffset -= 10;
                        SetOffsetText();
                    }
                }

                // Resetting the timer starts the wait for the next step, so a single long frame
                // yields at most one step.
                time = 0;
            }

            yield return null;
        }
    }
}

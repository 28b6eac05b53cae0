/*
 * Queues tip strings and shows them one at a time in a stack of three reusable entries. The newest
 * appears at the bottom and older ones rise by 45 units. The oldest slides out left when the stack
 * is full or its lifetime ends. Update takes one string per m_Interval seconds unless the player
 * is in a location where tips are held back, and ShowTip chooses how to make room from the number
 * of free entries. Entries are tracked by index in a used list, oldest first, and a free list;
 * completion callbacks from the entries drive each next step.
 */
using Protocols;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Moves an object between two points over a duration, through anchoredPosition3D or localPosition.
/// It can also fade its CanvasRenderer alpha from 1 to 0.3, and it stays idle until StartMove.
/// </summary>
public class TipItem : MonoBehaviour
{
    private Vector3 m_FromPos;
    private Vector3 m_TargetPos;
    private bool m_AnchoredPos3D;
    private float m_Duration;
    private System.Action m_MoveCompletedAction;

    private bool m_BeActive;
    private float m_Percent;
    private float m_RunningTime;
    private bool m_Fade;

    /// <summary>
    /// Starting again while active replaces the endpoints but keeps the elapsed time, since only
    /// Reset clears m_RunningTime.
    /// </summary>
    public void StartMove(Vector3 fromPos, Vector3 targetPos, bool anchoredPos3D, float duration, System.Action moveCompleted, bool fade = false)
    {
        m_FromPos = fromPos;
        m_TargetPos = targetPos;
        m_AnchoredPos3D = anchoredPos3D;
        m_Duration = duration;
        m_MoveCompletedAction = moveCompleted;
        m_Fade = fade;
        m_BeActive = true;
    }

    private void Reset()
    {
        m_TargetPos = Vector3.zero;
        m_AnchoredPos3D = false;
        m_Duration = 0f;
        m_BeActive = false;
        m_Percent = 0f;
        m_RunningTime = 0;
        m_Fade = false;
    }

    private void Update()
    {
        if(m_BeActive)
        {
            if(m_Percent < 1.0f)
            {
                UpdatePercent();
                ApplyUpdate();
            }
            else
            {
                MoveComplete();
            }
        }
    }

    private void UpdatePercent()
    {
        m_RunningTime += Time.deltaTime;
        m_Percent = m_RunningTime / m_Duration;
    }

    private void ApplyUpdate()
    {
        Vector3 tempPos = Vector3.zero;
        tempPos.x = LinearEase(m_FromPos.x, m_TargetPos.x, m_Percent);
        tempPos.y = LinearEase(m_FromPos.y, m_TargetPos.y, m_Percent);
        tempPos.z = LinearEase(m_FromPos.z, m_TargetPos.z, m_Percent);
        if(m_AnchoredPos3D)
        {
            gameObject.GetComponent<RectTransform>().anchoredPosition3D = tempPos;
        }
        else
        {
            transform.localPosition = tempPos;
        }
        if(m_Fade)
        {
            CanvasRenderer canvasRenderer = gameObject.GetComponent<CanvasRenderer>();
            // With m_Duration 1 and 0.6 seconds elapsed, alpha is Lerp(1, 0.3, 0.6) = 0.58.
            canvasRenderer.SetAlpha(LinearEase(1.0f, 0.3f, m_Percent));
        }
    }

    private float LinearEase(float fFrom, float fTo, float fPercent)
    {
        return Mathf.Lerp(fFrom, fTo, fPercent);
    }

    private void MoveComplete()
    {
        if (m_Percent > 1.0f)
        {
            m_Percent = 1.0f;
        }
        ApplyUpdate();
        // Reset runs and the callback is cleared before it is called, so that the callback can
        // start a new move without it being wiped.
        Reset();
        if(m_MoveCompletedAction != null)
        {
            System.Action moveCompleted = m_MoveCompletedAction;
            m_MoveCompletedAction = null;
            moveCompleted();
        }
    }
}

public class TieshiTipsControl : MonoBehaviour
{
    [SerializeField]
    private RectTransform m_Bottom;
    [SerializeField]
    private RectTransform m_Top;
    [SerializeField]
    private RectTransform m_OutFrame;
    /// <summary>
    /// Duration in seconds of every rise and exit move.
    /// </summary>
    [SerializeField]
    private float m_Duration;
    /// <summary>
    /// Pool size; ShowTip's branches assume three entries. It must be positive, or the pool array
    /// and both lists stay null.
    /// </summary>
    [SerializeField]
    private int m_InitItemCount;
    /// <summary>
    /// Minimum seconds between two tips taken from the queue.
    /// </summary>
    [SerializeField]
    private float m_Interval;
    [SerializeField]
    private GameObject m_TipItemPreb;

    private readonly List<string> m_TipsStrList = new List<string>();

    private Transform m_Transform;
    /// <summary>
    /// Starts at DateTime.MinValue so the first queued tip passes the interval check at once.
    /// </summary>
    private DateTime m_LastTipTime;
    /// <summary>
    /// Update clears this when the queue is empty, so Push has to set it again.
    /// </summary>
    private bool m_Processing;
    /// <summary>
    /// Entries by index. m_UsedTipObjList holds the shown entries, oldest first, and
    /// m_FreeTipObjList the idle ones.
    /// </summary>
    private GameObject[] m_TipObjArr;
    private List<int> m_UsedTipObjList;
    private List<int> m_FreeTipObjList;

    public void Push(string tip)
    {
        m_TipsStrList.Add(tip);
        m_Processing = true;
    }

    /// <summary>
    /// Also passes the model to the shared message box.
    /// </summary>
    public void Push(string tip, MsgBoxItemModel msgBoxItemModel)
    {
        Push(tip);
        CommonUI.Instance.MsgBox.Push(msgBoxItemModel);
    }

    public void SetVisible(bool flag)
    {
        this.gameObject.SetActive(flag);
    }

    /// <summary>
    /// Only empties the queue; entries already shown keep moving and time out as usual.
    /// </summary>
    public void ClearAllTips()
    {
        m_TipsStrList.Clear();
        m_Processing = false;
    }

    private void Awake()
    {
        DontDestroyOnLoad(this);
        m_Transform = this.transform;
        m_Processing = false;
        m_LastTipTime = DateTime.MinValue;

        InitTipObjArr();
    }

    private void Update()
    {
        if(m_Processing)
        {
            if(m_TipsStrList.Count > 0)
            {
                DateTime now = DateTime.Now;
                // DateTime.Now is wall-clock time, so the interval does not follow Time.timeScale.
                // While CanShowView is false, tips wait in the queue.
                if (now.Subtract(m_LastTipTime).TotalSeconds >= m_Interval && CanShowView())
                {
                    ShowTip(m_TipsStrList[0]);
                    m_TipsStrList.RemoveAt(0);
                    m_LastTipTime = now;
                }
            }
            else
            {
                m_Processing = false;
            }
        }
    }

    private void InitTipObjArr()
    {
        if(m_InitItemCount > 0)
        {
            m_TipObjArr = new GameObject[m_InitItemCount];
            m_FreeTipObjList = new List<int>();
            m_UsedTipObjList = new List<int>();
            for (int i = 0; i < m_InitItemCount; ++i)
            {
                GameObject tipObj = Instantiate(m_TipItemPreb);
                tipObj.transform.SetParent(m_Transform);
                tipObj.transform.localPosition = m_Bottom.localPosition;
                tipObj.transform.localScale = Vector3.one;
                tipObj.SetActive(false);

                TieshiTipItem tipItem = tipObj.GetComponent<TieshiTipItem>();
                tipItem.Index = i;
                tipItem.LifeTimeOutAction = ItemLifeTimeOutAction;

                m_TipObjArr[i] = tipObj;
                m_FreeTipObjList.Add(i);
            }
        }
    }

    /// <summary>
    /// When an entry's lifetime ends, it slides 169 units left from where it is and is freed when
    /// that move completes.
    /// </summary>
    private void ItemLifeTimeOutAction(int index)
    {
        GameObject tipObj = m_TipObjArr[index];
        TieshiTipItem tipItem = tipObj.GetComponent<TieshiTipItem>();
        tipItem.StartMoveLeft(tipObj.transform.localPosition, tipObj.transform.localPosition - new Vector3(169f, 0f, 0f), m_Duration, FreeOneTip);
    }

    private GameObject GetOneTip()
    {
        if(m_FreeTipObjList.Count == 0)
        {
            GlobalFunc.LogError("There is no free tip obj now !");
            return null;
        }

        int index = m_FreeTipObjList[0];
        m_FreeTipObjList.RemoveAt(0);
        // Inserting at Count appends, so the used list stays ordered oldest first.
        m_UsedTipObjList.Insert(m_UsedTipObjList.Count, index);
        GameObject tipObj = m_TipObjArr[index];
        tipObj.SetActive(true);
        return tipObj;
    }

    private void FreeOneTip(int index)
    {
        GameObject tipObj = m_TipObjArr[index];
        Text tip = tipObj.GetComponentInChildren<Text>();
        // An entry returns to the free list only if it has a child Text. Its text is cleared, and
        // it is moved back to the bottom with the prefab's size, so the next use starts from the
        // default.
        if(tip != null)
        {
            tip.text = string.Empty;
            tipObj.SetActive(false);
            tipObj.transform.localPosition = m_Bottom.localPosition;
            tipObj.GetComponent<RectTransform>().sizeDelta = m_TipItemPreb.GetComponent<RectTransform>().sizeDelta;
            m_FreeTipObjList.Add(index);
            m_UsedTipObjList.Remove(index);
        }
    }

    private void ShowTip(string tip)
    {
        int freeCount = m_FreeTipObjList.Count;
        // Three free means nothing is on show, so the entry appears at the bottom at once. The
        // branches cover free counts from 0 to 3 only.
        if (freeCount == 3)
        {
            GameObject tipObj = GetOneTip();
            Text tipText = tipObj.GetComponentInChildren<Text>();
            tipText.text = tip;
            // Text longer than 20 characters gets a fixed 164 by 50 size, which FreeOneTip later
            // restores to the prefab size.
            if (tip.Length > 20)
            {
                RectTransform textRect = tipObj.GetComponent<RectTransform>();
                textRect.sizeDelta = new Vector2(164f, 50f);
            }
        }
        else if (freeCount == 2 || freeCount == 1)
        {
            // With one or two on show, every shown entry rises 45 units. Each completion calls
            // back with its own index, and only the oldest entry's callback takes a new entry, so
            // exactly one tip appears.
            for (int i = 0; i < m_UsedTipObjList.Count; ++i)
            {
                GameObject tipObj = m_TipObjArr[m_UsedTipObjList[i]];
                TieshiTipItem tipObjItem = tipObj.GetComponent<TieshiTipItem>();
                tipObjItem.StartMoveUp(tipObj.transform.localPosition, tipObj.transform.localPosition + new Vector3(0f, 45f, 0f), m_Duration, (index) =>
                {
                    // m_UsedTipObjList[0] is read when the callback runs, not when the lambda was
                    // created.
                    if (index == m_UsedTipObjList[0])
                    {
                        GameObject newTipObj = GetOneTip();
                        Text tipText = newTipObj.GetComponentInChildren<Text>();
                        tipText.text = tip;
                        if (tip.Length > 20)
                        {
                            RectTransform textRect = newTipObj.GetComponent<RectTransform>();
                            textRect.sizeDelta = new Vector2(164f, 50f);
                        }
                    }
                });
            }
        }
        else if (freeCount == 0)
        {
            GameObject earliestUsedTipObj = m_TipObjArr[m_UsedTipObjList[0]];
            if (earliestUsedTipObj != null)
            {
                TieshiTipItem earliestUsedTipItem = earliestUsedTipObj.GetComponent<TieshiTipItem>();
                // With all three on show, the oldest jumps to m_Top and slides to m_OutFrame, is
                // freed, and the rest rise. For example, with used [0,1,2], entry 0 leaves and
                // used becomes [1,2] with free [0]. When entry 1 finishes rising, entry 0 is taken
                // again at the bottom and used becomes [1,2,0].
                earliestUsedTipItem.StartMoveLeft(m_Top.localPosition, m_OutFrame.localPosition, m_Duration, index =>
                {
                    FreeOneTip(index);

                    for (int i = 0; i < m_UsedTipObjList.Count; ++i)
                    {
                        GameObject tipObj = m_TipObjArr[m_UsedTipObjList[i]];
                        TieshiTipItem tipObjItem = tipObj.GetComponent<TieshiTipItem>();
                        tipObjItem.StartMoveUp(tipObj.transform.localPosition, tipObj.transform.localPosition + new Vector3(0f, 45f, 0f), m_Duration, index1 =>
                        {
                            if (index1 == m_UsedTipObjList[0])
                            {
                                GameObject newTipObj = GetOneTip();
                                Text tipText = newTipObj.GetComponentInChildren<Text>();
                                tipText.text = tip;
                                if (tip.Length > 20)
                                {
                                    RectTransform textRect = newTipObj.GetComponent<RectTransform>();
                                    textRect.sizeDelta = new Vector2(164f, 50f);
                                }
                            }
                        });
                    }
                });
            }
        }
    }

    /// <summary>
    /// Tips are held back while the player is in DANCESCENE or WEDDINGSCENE.
    /// </summary>
    private bool CanShowView()
    {
        return GlobalDefine.s_CurPlayerLocation != EPlayerLocation.DANCESCENE && GlobalDefine.s_CurPlayerLocation != EPlayerLocation.WEDDINGSCENE;
    }
}

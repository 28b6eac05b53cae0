/*
 * Moves one tip entry up or left by linear interpolation over a given time, then runs a completion
 * callback with its Index. It also counts an eight-second lifetime, after which it reports itself
 * through LifeTimeOutAction. A controller supplies Index, the callbacks and the endpoints. A
 * finished rise returns the state to Normal with the lifetime still running, while a finished move
 * left resets everything, lifetime included.
 */
using UnityEngine;

public class TieshiTipItem : MonoBehaviour
{
    private Vector3 m_FromPos;
    private Vector3 m_TargetPos;
    private float m_Duration;
    private System.Action<int> m_MoveCompletedAction;

    private float m_Percent;
    private float m_MovingTime;

    /// <summary>
    /// Lifetime in seconds, compared against m_LifeTimeCounter in Update.
    /// </summary>
    private int m_LifeTime = 8;
    private float m_LifeTimeCounter;

    private ETieshiTipItemState m_ItemState;

    public int Index { get; set; }
    public System.Action<int> LifeTimeOutAction { get; set; }

    public void StartMoveUp(Vector3 fromPos, Vector3 targetPos, float duration, System.Action<int> moveCompleted)
    {
        // A second move while one is running is only logged. The new endpoints replace the old
        // ones, and the elapsed time carries on because only completion clears it.
        if(m_ItemState == ETieshiTipItemState.MovingUp || m_ItemState == ETieshiTipItemState.MovingLeft)
        {
            GlobalFunc.LogError("Another move is on !");
        }
        m_FromPos = fromPos;
        m_TargetPos = targetPos;
        m_Duration = duration;
        m_MoveCompletedAction = moveCompleted;

        m_ItemState = ETieshiTipItemState.MovingUp;
    }

    public void StartMoveLeft(Vector3 fromPos, Vector3 targetPos, float duration, System.Action<int> moveCompleted)
    {
        if(m_ItemState == ETieshiTipItemState.MovingUp || m_ItemState == ETieshiTipItemState.MovingLeft)
        {
            GlobalFunc.LogError("Another move is on !");
        }

        m_FromPos = fromPos;
        m_TargetPos = targetPos;
        m_Duration = duration;
        m_MoveCompletedAction = moveCompleted;

        m_ItemState = ETieshiTipItemState.MovingLeft;
    }

    /// <summary>
    /// Returns to Normal with no move and a zero lifetime. Unity also calls a method of this name
    /// in the editor when the component is reset.
    /// </summary>
    private void Reset()
    {
        m_TargetPos = Vector3.zero;
        m_FromPos = Vector3.zero;
        m_Duration = 0f;
        m_Percent = 0f;
        m_MovingTime = 0;
        m_ItemState = ETieshiTipItemState.Normal;
        m_LifeTimeCounter = 0;
    }

    private void Update()
    {
        if(m_ItemState == ETieshiTipItemState.Normal || m_ItemState == ETieshiTipItemState.MovingUp)
        {
            // Lifetime counts while the tip is idle or rising but not while it leaves, so
            // restacking does not extend its life; a rise under way is finished first.
            m_LifeTimeCounter += Time.deltaTime;
            if(m_LifeTimeCounter >= m_LifeTime && m_ItemState == ETieshiTipItemState.Normal)
            {
                Reset();
                if (LifeTimeOutAction != null)
                {
                    LifeTimeOutAction(Index);
                }
                return;
            }
        }
        if (m_ItemState == ETieshiTipItemState.MovingUp || m_ItemState == ETieshiTipItemState.MovingLeft)
        {
            // With m_Duration 0.5 and frames of 0.2 seconds, the percent goes 0.4, 0.8, 1.2.
            // Mathf.Lerp clamps 1.2 to the target, and the next frame completes the move. A zero
            // duration gives infinity and lands on the target at once.
            if (m_Percent < 1.0f)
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
        m_MovingTime += Time.deltaTime;
        m_Percent = m_MovingTime / m_Duration;
    }

    private void ApplyUpdate()
    {
        Vector3 tempPos = Vector3.zero;
        tempPos.x = LinearEase(m_FromPos.x, m_TargetPos.x, m_Percent);
        tempPos.y = LinearEase(m_FromPos.y, m_TargetPos.y, m_Percent);
        tempPos.z = LinearEase(m_FromPos.z, m_TargetPos.z, m_Percent);
        transform.localPosition = tempPos;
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
        // A finished rise clears only the move fields and keeps the lifetime counter running; a
        // finished move left calls Reset.
        if (m_ItemState == ETieshiTipItemState.MovingUp)
        {
            m_TargetPos = Vector3.zero;
            m_FromPos = Vector3.zero;
            m_Duration = 0f;
            m_Percent = 0f;
            m_MovingTime = 0;
            m_ItemState = ETieshiTipItemState.Normal;
        }
        else
        {
            Reset();
        }
        // The callback runs once the state is already changed, so it can start another move on
        // this item; it is kept, not cleared.
        if (m_MoveCompletedAction != null)
        {
            m_MoveCompletedAction(Index);
        }
    }
}

/*
 * A menu entry whose State setter drives the dating activity button. It shows a pulsing
 * opening-soon label, or an open button whose background pulses only when the player has an
 * incoming invitation, or hides the button when closed or none. The background pulse is held in
 * m_TweenScale, so StartTween creates at most one and StopTween removes it. The label pulse is a
 * component on the text that later states destroy. SetTimeText formats a count of seconds as
 * hours, minutes and seconds.
 */
using UnityEngine;
using UnityEngine.UI;

public class CoupleDateMenuBtn : MonoBehaviour
{
    [SerializeField]
    private Text m_Text;
    [SerializeField]
    private Image m_Bg;

    private ECoupleDateMenuBtnState m_State;

    private TweenScale m_TweenScale;

    public ECoupleDateMenuBtnState State
    {
        get
        {
            return m_State;
        }

        set
        {
            // Resets the label scale first, since a destroyed label tween could leave it part-way
            // through a pulse.
            m_Text.transform.localScale = Vector3.one;
            switch (value)
            {
                case ECoupleDateMenuBtnState.OpenSoon:
                    m_Text.text = SystemTips.GetTipsContent("Activity_OpeningSoon");
                    // Pulses the label between normal size and 1.2 in a ping-pong loop; the
                    // background pulse is stopped below.
                    TweenScale.Tween(m_Text.gameObject, new Vector3(1.2f, 1.2f, 1.2f), EaseType.Linear, LoopType.Pingpong, 0.4f);

                    gameObject.SetActive(true);
                    StopTween();
                    break;
                case ECoupleDateMenuBtnState.Opening:
                    Destroy(m_Text.GetComponent<TweenScale>());
                    gameObject.SetActive(true);
                    // Only a be-invited status makes the background pulse; any other status stops
                    // it.
                    if (ActivityLogic.Instance.GetActivityData().CoupleDateData.Status == Protocols.EDateStatus.DateStatusBeInvited)
                    {
                        StartTween();
                    }
                    else
                    {
                        StopTween();
                    }
                    break;
                case ECoupleDateMenuBtnState.Closed:
                case ECoupleDateMenuBtnState.None:

                    Destroy(m_Text.GetComponent<TweenScale>());
                    gameObject.SetActive(false);
                    StopTween();
                    break;
            }

            // Written after the switch for every value, including ones the switch does not handle.
            m_State = value;
        }
    }

    public void SetText(string content)
    {
        m_Text.text = content;
    }

    public void SetTimeText(int time)
    {
        m_Text.text = FormatTime(time);
    }

    private void StartTween()
    {
        if (m_TweenScale == null)
        {
            m_TweenScale = TweenScale.Tween(m_Bg.gameObject, new Vector3(1.15f, 1.15f), EaseType.Linear, LoopType.Pingpong, 0.25f);
        }
    }

    private void StopTween()
    {
        if (m_TweenScale != null)
        {
            TweenScale.Deactive(m_Bg.gameObject);
            Destroy(m_TweenScale);
            m_TweenScale = null;
        }
    }

    private string FormatTime(int time)
    {
        int hour = 0;
        int minute = 0;
        int second = 0;

        // Under 60 the whole value is seconds. Otherwise it splits into minutes and seconds, and
        // minutes of 60 or more split again into hours; e.g. 3725 gives 62 minutes and 5 seconds,
        // then 1 hour and 2 minutes.
        if (time >= 60)
        {
            second = time % 60;
            minute = time / 60;
            if (minute >= 60)
            {
                hour = minute / 60;
                minute = minute % 60;
            }
        }
        else
        {
            second = time;
        }

        // Hours under 10 are padded to two digits and larger ones printed in full, so 3725 gives
        // 01:02:05 and 36000 gives 10:00:00.
        return (hour >= 10 ? hour.ToString() : hour.ToString("D2")) + ":" + minute.ToString("D2") + ":" + second.ToString("D2");
    }
}

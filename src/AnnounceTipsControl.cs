/*
 * Runs a broadcast banner fed by per-type string queues in m_TipsDic. Push appends messages and
 * wakes the processing loop. While the loop is awake, Update starts each channel whose ready flag
 * is set. Normal messages scroll across a shared text and wait while certain windows are open.
 * Emergency messages appear as static text and are hidden by a timed Invoke. Wait-room messages
 * scroll in the same text as normal ones, and only in the wait room. A click dims the banner for
 * m_ChangeTime seconds, and two methods switch the canvas between overlay and camera rendering.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class AnnounceTipsControl : MonoBehaviour
{
    #region member variables
    /// <summary>
    /// 常规公告控件(跑马灯)
    /// </summary>
    [SerializeField]
    private Text m_NormalText;

    /// <summary>
    /// 紧急公告控件(倒计时)
    /// </summary>
    [SerializeField]
    private Text m_EmergencyText;

    /// <summary>
    /// Scroll speed in canvas units per second; a scroll lasts the travel distance divided by this
    /// value.
    /// </summary>
    [SerializeField]
    private float m_NormalSpeed;

    /// <summary>
    /// Width of the visible strip; it is added to the text width so the text starts fully off one
    /// side and ends fully off the other.
    /// </summary>
    [SerializeField]
    private float m_NormalShowLength;

    /// <summary>
    /// Seconds an emergency message stays before HideEmergencyTip is invoked.
    /// </summary>
    [SerializeField]
    private float m_EmergencyShowTime;

    [SerializeField]
    private GameObject m_Background;

    [SerializeField]
    private GameObject m_Button;

    /// <summary>
    /// Push sets this; Update clears it once every queue is empty.
    /// </summary>
    private bool m_Processing;

    /// <summary>
    /// Each channel clears its ready flag when a message starts, and that channel's hide path sets
    /// it again, so a channel shows one message at a time.
    /// </summary>
    private bool m_ReadyToShowNormal;

    private bool m_ReadyToShowEmergency;

    private bool m_ReadyToShowWaitRoomHasten;

    /// <summary>
    /// 小喇叭队列
    /// </summary>
    private readonly Dictionary<EAnnounceType, List<string>> m_TipsDic = new Dictionary<EAnnounceType, List<string>>();

    private float m_BGAlpha = 1f;
    private float m_TextAlPha = 1f;

    /// <summary>
    /// Set by a click; Update counts m_CountDownTime up to m_ChangeTime and then restores full
    /// alpha.
    /// </summary>
    private bool m_StartChange;
    private float m_CountDownTime;
    private float m_ChangeTime = 4f;
    #endregion
    public Camera UiCamera { get; set; }
    #region interface
    /// <summary>
    /// 收起正在显示的提示
    /// </summary>
    public void HideCurTips()
    {
        HideNormal();
        // The pending timed hide is cancelled first, so it cannot fire later and hide an emergency
        // message started after this call.
        CancelInvoke("HideEmergencyTip");
        HideEmergencyTip();
    }

    /// <summary>
    /// 放入小喇叭队列
    /// </summary>
    /// <param name="type">消息类型</param>
    public void Push(EAnnounceType type, string tip)
    {
        // A key may map to null; that branch replaces it with a fresh list.
        if (m_TipsDic.ContainsKey(type))
        {
            if (m_TipsDic[type] != null)
            {
                m_TipsDic[type].Add(tip);
            }
            else
            {
                m_TipsDic[type] = new List<string> { tip };
            }
        }
        else
        {
            m_TipsDic.Add(type, new List<string> { tip });
        }
        // Always wakes the loop; Update clears the flag again if nothing is left to show.
        m_Processing = true;
    }

    /// <summary>
    /// 放入小喇叭队列
    /// </summary>
    /// <param name="type">消息类型</param>
    public void Push(EAnnounceType type, List<string> tips)
    {
        if (m_TipsDic.ContainsKey(type))
        {
            if (m_TipsDic[type] != null)
            {
                m_TipsDic[type].AddRange(tips);
            }
            else
            {
                // The caller's list is copied, so later changes to it do not alter the queue.
                m_TipsDic[type] = new List<string>(tips);
            }
        }
        else
        {
            m_TipsDic.Add(type, new List<string>(tips));
        }
        m_Processing = true;
    }

    /// <summary>
    /// 消息队列开放模式
    /// </summary>
    public void ChangeRenderModeToOverlay()
    {
        Canvas canvas = transform.GetComponent<Canvas>();
        canvas.renderMode = RenderMode.ScreenSpaceOverlay;

        RectTransform rectTransform = transform.GetComponent<RectTransform>();
        // Offset by half of the 960 by 540 size (480, 270); ResetRenderMode puts it back at the
        // origin under the camera.
        rectTransform.anchoredPosition3D = new Vector3(480.0f, 270.0f, 0f);
        rectTransform.sizeDelta = new Vector2(960, 540);
    }

    public void ResetRenderMode()
    {
        Canvas canvas = transform.GetComponent<Canvas>();
        canvas.renderMode = RenderMode.ScreenSpaceCamera;
        // Uses whatever UiCamera holds when this is called.
        canvas.worldCamera = UiCamera;

        RectTransform rectTransform = transform.GetComponent<RectTransform>();
        rectTransform.anchoredPosition3D = new Vector3(0f, 0f, 0f);
        rectTransform.sizeDelta = new Vector2(960f, 540f);
    }

    public void OnClick()
    {
        // A click dims the banner and hides the button; Update restores both after m_ChangeTime
        // seconds.
        SetEffect(true);
    }

    public void SetVisible(bool flag)
    {
        gameObject.SetActive(flag);
    }

    /// <summary>
    /// 清空小喇叭队列
    /// </summary>
    public void ClearAllTips()
    {
        // Only the queues are dropped; messages already on screen keep running.
        m_TipsDic.Clear();
        m_Processing = false;
    }

    public void ClearTips(EAnnounceType type)
    {
        // The key stays with an empty list, so the wait-room block in Update, which tests only for
        // the key, keeps running.
        if (m_TipsDic.ContainsKey(type))
        {
            if (m_TipsDic[type] != null)
            {
                m_TipsDic[type].Clear();
            }
        }
    }
    #endregion

    #region unity functions
    private void Awake()
    {
        UnityEngine.Object.DontDestroyOnLoad(this);
        m_Processing = false;
        m_ReadyToShowNormal = true;
        m_ReadyToShowEmergency = true;
        m_ReadyToShowWaitRoomHasten = true;
        var canvas = gameObject.transform.GetComponent<Canvas>();
        // Order 80 draws this canvas above canvases in the same sorting layer that have lower
        // orders.
        canvas.sortingOrder = 80;
    }

    private void Update()
    {
        if (m_Processing)
        {
            bool hasTips = false;
            // Any non-empty queue keeps processing alive; when all are empty, the flag drops and
            // the channel starts below are skipped for this frame.
            List<EAnnounceType> keyList = new List<EAnnounceType>(m_TipsDic.Keys);
            for (int i = 0; i < keyList.Count; i++)
            {
                List<string> tips = m_TipsDic[keyList[i]];
                if (tips.Count > 0)
                {
                    hasTips = true;
                }
            }

            if (hasTips == false)
            {
                m_Processing = false;
                return;
            }

            // Normal messages wait while any of these five windows is showing; they stay queued
            // and are tried again next frame.
            if (m_ReadyToShowNormal &&
                !UIManager.uimanager.IsUIShowing(EWndID.UI_KTVMode) &&
                !UIManager.uimanager.IsUIShowing(EWndID.UI_NoviceTeach) &&
                !UIManager.uimanager.IsUIShowing(EWndID.UI_Summarize) &&
                !UIManager.uimanager.IsUIShowing(EWndID.UI_AuditionMode) &&
                !UIManager.uimanager.IsUIShowing(EWndID.UI_BubbleMode))
            {
                ShowNormalTip();
            }
            // Emergency and wait-room messages are not held back by open windows.
            if (m_ReadyToShowEmergency)
            {
                ShowEmergencyTip();
            }

            if (m_ReadyToShowWaitRoomHasten)
            {
                ShowWaitRoomHastenTip();
            }
        }

        // Whenever a wait-room key exists, the banner is re-evaluated every frame: in the wait room
        // the next message starts once the last one is done. Outside the wait room the shared text
        // and background are hidden even if a normal message is scrolling.
        if (m_TipsDic.ContainsKey(EAnnounceType.WaitRoomHasten))
        {
            // Wait-room messages start only when the wait-room window is open and the player
            // location is the dance wait room.
            if (UIManager.uimanager.IsUIShowing(EWndID.UI_WaitRoom) && GlobalDefine.s_CurPlayerLocation == EPlayerLocation.DANCEWAITROOM)
            {
                if (m_ReadyToShowWaitRoomHasten)
                {
                    ShowWaitRoomHastenTip();
                }
            }
            else
            {
                m_NormalText.transform.parent.gameObject.SetActive(false);
                m_Background.gameObject.SetActive(false);
            }
        }

        if (m_StartChange)
        {
            m_CountDownTime += Time.deltaTime;
            // For example, with m_ChangeTime at 4, the dimming ends on the first frame where the
            // summed deltaTime reaches 4 s.
            if (m_CountDownTime >= m_ChangeTime)
            {
                SetEffect(false);
            }
        }
    }

    private void SetEffect(bool isShow)
    {
        m_CountDownTime = 0f;
        if (isShow)
        {
            // While dimmed, the background is set to alpha 0.2 and both texts to 0.6.
            m_StartChange = true;
            m_BGAlpha = 0.2f;
            m_TextAlPha = 0.6f;
            m_Button.SetActive(false);
        }
        else
        {
            m_BGAlpha = 1f;
            m_TextAlPha = 1f;
            m_StartChange = false;
            // On restore, the button reappears only while a normal message is running, that is,
            // while m_ReadyToShowNormal is false.
            m_Button.SetActive(!m_ReadyToShowNormal);
        }
        SetAlpha();
    }

    private void SetAlpha()
    {
        // Each renderer is looked up and null-checked, and a missing one is skipped.
        CanvasRenderer renderer = m_Background.GetComponent<CanvasRenderer>();
        if (renderer != null)
        {
            renderer.SetAlpha(m_BGAlpha);
        }
        renderer = m_NormalText.GetComponent<CanvasRenderer>();
        if (renderer != null)
        {
            renderer.SetAlpha(m_TextAlPha);
        }
        renderer = m_EmergencyText.GetComponent<CanvasRenderer>();
        if (renderer != null)
        {
            renderer.SetAlpha(m_TextAlPha);
        }
    }
    #endregion

    #region internal functions
    /// <summary>
    /// 等候室公告消息
    /// </summary>
    private void ShowWaitRoomHastenTip()
    {
        if (m_TipsDic.ContainsKey(EAnnounceType.WaitRoomHasten))
        {
            List<string> tips = m_TipsDic[EAnnounceType.WaitRoomHasten];
            if (tips != null && tips.Count > 0)
            {
                m_Background.gameObject.SetActive(true);
                m_ReadyToShowWaitRoomHasten = false;

                string tip = tips[0];
                m_NormalText.text = tip;
                tips.RemoveAt(0);

                // Travel distance is the strip width plus the text width plus 1. For example, a
                // strip of 600 and text of 300 give 901, a start at x 450.5, an end at -450.5, and
                // a duration of 901 / m_NormalSpeed.
                float totalLength = m_NormalShowLength + m_NormalText.preferredWidth + 1f;
                m_NormalText.rectTransform.anchoredPosition3D = new Vector3(totalLength / 2f, 0, 0);
                // The rect is sized to the text's preferred width plus 1, so it spans the whole
                // string.
                m_NormalText.rectTransform.sizeDelta = new Vector2(m_NormalText.preferredWidth + 1f, m_NormalText.rectTransform.sizeDelta.y);
                m_NormalText.transform.parent.gameObject.SetActive(true);
                TipItem tipItem = m_NormalText.GetComponent<TipItem>();
                // This completion callback hides the strip and background and resets only the
                // wait-room ready flag; it leaves the button and the normal flag alone.
                tipItem.StartMove(m_NormalText.rectTransform.anchoredPosition3D, new Vector3(-totalLength / 2f, 0f, 0f), true, totalLength / m_NormalSpeed, () =>
                {
                    m_NormalText.transform.parent.gameObject.SetActive(false);
                    m_ReadyToShowWaitRoomHasten = true;
                    m_Background.gameObject.SetActive(false);
                });
                // Reapplies the current alpha so a message started during dimming is dimmed as
                // well.
                SetAlpha();
            }
        }
    }
    /// <summary>
    /// 显示常规公告消息
    /// </summary>
    private void ShowNormalTip()
    {
        if (m_TipsDic.ContainsKey(EAnnounceType.Normal))
        {
            List<string> tips = m_TipsDic[EAnnounceType.Normal];
            if (tips != null && tips.Count > 0)
            {
                m_Background.gameObject.SetActive(true);
                m_ReadyToShowNormal = false;

                string tip = tips[0];
                m_NormalText.text = tip;
                tips.RemoveAt(0);

                float totalLength = m_NormalShowLength + m_NormalText.preferredWidth + 1;
                m_NormalText.rectTransform.anchoredPosition3D = new Vector3(totalLength / 2f, 0, 0);
                m_NormalText.rectTransform.sizeDelta = new Vector2(m_NormalText.preferredWidth + 1, m_NormalText.rectTransform.sizeDelta.y);
                // The button is shown only for normal messages.
                m_Button.SetActive(true);
                m_NormalText.transform.parent.gameObject.SetActive(true);
                TipItem tipItem = m_NormalText.GetComponent<TipItem>();
                // HideNormal is the completion callback, and it sets m_ReadyToShowNormal back so
                // the next queued message can start.
                tipItem.StartMove(m_NormalText.rectTransform.anchoredPosition3D, new Vector3(-totalLength / 2f, 0f, 0f), true, totalLength / m_NormalSpeed, HideNormal);
                SetAlpha();
            }
        }
    }

    /// <summary>
    /// 显示紧急公告消息
    /// </summary>
    private void ShowEmergencyTip()
    {
        if (m_TipsDic.ContainsKey(EAnnounceType.Emergency))
        {
            List<string> tips = m_TipsDic[EAnnounceType.Emergency];
            if (tips != null && tips.Count > 0)
            {
                // The flag is cleared only when a message actually starts.
                m_ReadyToShowEmergency = false;

                string tip = tips[0];
                m_EmergencyText.text = tip;
                tips.RemoveAt(0);

                m_EmergencyText.gameObject.SetActive(true);

                // Invoke uses the method name, which must match HideEmergencyTip; HideCurTips
                // cancels it by the same name.
                Invoke("HideEmergencyTip", m_EmergencyShowTime);
            }
            SetAlpha();
        }
    }

    /// <summary>
    /// 隐藏常规消息显示
    /// </summary>
    private void HideNormal()
    {
        m_NormalText.transform.parent.gameObject.SetActive(false);
        m_ReadyToShowNormal = true;
        m_Background.gameObject.SetActive(false);
        m_Button.SetActive(false);
    }

    /// <summary>
    /// 隐藏紧急消息显示
    /// </summary>
    private void HideEmergencyTip()
    {
        m_EmergencyText.gameObject.SetActive(false);
        m_ReadyToShowEmergency = true;
    }
    #endregion
}

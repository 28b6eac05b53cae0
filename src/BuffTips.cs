/*
 * Shows a tooltip for one buff: its name and description from static data, plus a remaining-time
 * line that Update rewrites about once a second. Assigning BuffData loads the static data and
 * fills both texts. While the object is active it listens for L2U_PlayerBuffNtf and re-reads its
 * buff from BuffLogic, hiding itself once the buff is gone or its time has run out. ShowUI,
 * AttachTo and Free move it between parents and show or hide it, with Free sending it back to the
 * CommonUI root.
 */
using System;
using System.Collections.Generic;
using Protocols;
using StaticData;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class BuffTips : MonoBehaviour, 
                       IStaticAttachedCommonUI {
    [SerializeField]
    private Text m_DescTxt;
    [SerializeField]
    private Text m_DurationTxt;

    private BuffData m_BuffData;
    private BuffStaticData m_BuffStaticData;

    private Dictionary<int, string> m_DictTime2Desc;
    private float m_CurTime = 0f;

    /// <summary>
    /// Kept across scene loads and hidden at start, so it only appears once ShowUI is called.
    /// </summary>
    private void Start() {
        DontDestroyOnLoad(this);

        gameObject.SetActive(false);
    }

    private void Update() {
        // Rebuilds the text at most once per second of game time. Update only runs while the
        // object is active, so BuffData is expected to be set before ShowUI.
        if (Time.time - m_CurTime > 1f) {
            m_CurTime = Time.time;
            m_DurationTxt.text = SystemTips.GetTipsContent("Buff_LeftTime") + ParseDuration(m_BuffData.Timeout);
        }
    }
    
    /// <summary>
    /// Subscribing only while enabled means a hidden tooltip ignores buff notices.
    /// </summary>
    private void OnEnable() {
        EventManager.AddL2UEventListener("L2U_PlayerBuffNtf", RefreshBuffTips);
    }

    private void OnDisable() {
        EventManager.RemoveL2UEventListener("L2U_PlayerBuffNtf", RefreshBuffTips);
    }

    public BuffData BuffData {
        get { return m_BuffData; }
        set {
            m_BuffData = value;
            // Every assignment, including each refresh from RefreshBuffTips, fetches the static
            // data again and calls OnInit before GetDesc(0) is read.
            m_BuffStaticData = StaticDataVisitor.Instance.GetDataById<BuffStaticData>(m_BuffData.Id);
            m_BuffStaticData.OnInit();
            if (!string.IsNullOrEmpty(m_BuffStaticData.Name)) {
                m_DescTxt.text = m_BuffStaticData.Name + ":" + m_BuffStaticData.GetDesc(0);
            }else {
                m_DescTxt.text = m_BuffStaticData.GetDesc(0);
            }

            m_DurationTxt.text = SystemTips.GetTipsContent("Buff_LeftTime") + ParseDuration(m_BuffData.Timeout);

            // DateTime.MinValue marks a buff with no timeout, so the duration line is hidden.
            // ParseDuration has already run above and returned zero seconds for it without hiding
            // the tooltip.
            if (m_BuffData.Timeout == DateTime.MinValue) {
                m_DurationTxt.gameObject.SetActive(false);
            } else {
                m_DurationTxt.gameObject.SetActive(true);
            }
        }
    }

    public BuffStaticData BuffStaticData {
        get { return m_BuffStaticData; }
    }

    public void OnClickClose(BaseEventData data) {
        HideUI();
    }
    
    private string ParseDuration(DateTime timeOut) {
        if (timeOut == DateTime.MaxValue) {
            return SystemTips.GetTipsContent("All_Forever");
        }
        
        TimeSpan span = timeOut - ServerTime.Instance.CurServerTime;
        // span.TotalSeconds有小数部分，去了会丢失1s的误差
        if (span.Ticks > 0) {
            // Built on first use with units from largest to smallest; the loop below expects the
            // entries to come back in that order.
            if (m_DictTime2Desc == null) {
                m_DictTime2Desc = new Dictionary<int, string>();
                m_DictTime2Desc.Add(86400, SystemTips.GetTipsContent("All_Day"));
                m_DictTime2Desc.Add(3600, SystemTips.GetTipsContent("All_Hour"));
                m_DictTime2Desc.Add(60, SystemTips.GetTipsContent("All_Minute"));
                m_DictTime2Desc.Add(1, SystemTips.GetTipsContent("All_Second"));
            }

            // Truncating drops the fraction, e.g. 90061.7 s becomes 90061 s; a span under one
            // second, which the Ticks > 0 check above keeps in this branch, shows as one second.
            int totalSeconds = Math.Max((int) span.TotalSeconds, 1);
            // The starting total decides how many units are shown. For 3725 s, the hour step gives
            // 1 and leaves 125, then the minute step gives 2 and the loop breaks because the total
            // was over 3600, giving 1 hour 2 minutes. For 125 s the loop runs on to give 2 minutes
            // 5 seconds.
            int oldTotalSeconds = totalSeconds;
            string rslt = string.Empty;
            foreach (var info in m_DictTime2Desc) {
                if (totalSeconds >= info.Key) {
                    rslt += totalSeconds / info.Key + info.Value;
                    totalSeconds = totalSeconds % info.Key;
                }
                if (totalSeconds == 0) {
                    break;
                }
                // 优化大于1天的，只显示天和小时
                if (oldTotalSeconds > 24 * 3600) {
                    if (info.Key == 3600) {
                        break;
                    }
                }
                else if (oldTotalSeconds > 3600) {
                    if (info.Key == 60) {
                        break;
                    }
                }
            }
            return rslt;
        }else {
            // An expired buff hides the tooltip. A MinValue timeout means none was set, so it is
            // left open.
            if (timeOut != DateTime.MinValue) {
                HideUI();
            }
            return 0 + SystemTips.GetTipsContent("All_Second");
        }
    }

    private void RefreshBuffTips() {
        if (m_BuffData != null) {
            BuffData data;
            // Assigning the stored entry to BuffData refreshes both texts; if the Id is no longer
            // in BuffLogic, the tooltip hides.
            if (BuffLogic.Instance.DictBuffs.TryGetValue(m_BuffData.Id, out data)) {
                BuffData = data;
            } else {
                HideUI();
            }
        }
    }
    
    public void AttachTo(Transform parentTran, bool top = false) {
        transform.SetParent(parentTran);
        if (top) {
            transform.SetAsLastSibling();
        }
        transform.localPosition = Vector3.zero;
        transform.localScale = Vector3.one;
        // Setting anchoredPosition and sizeDelta to zero makes the rect sit on its anchors and
        // match their extent within the new parent.
        gameObject.GetComponent<RectTransform>().anchoredPosition3D = Vector3.zero;
        gameObject.GetComponent<RectTransform>().sizeDelta = Vector2.zero;
    }

    public void ShowUI(Transform parentTran = null, object uiData = null, bool top = false) {
        // Without a parent the tooltip stays where it is; top then only moves it to the end of its
        // current siblings, drawing it above them.
        if (parentTran != null) {
            AttachTo(parentTran, top);
        }else if (top) {
            transform.SetAsLastSibling();
        }
        gameObject.SetActive(true);
    }

    public void HideUI() {
        gameObject.SetActive(false);
    }

    public void Free() {
        // Moves the tooltip back under the CommonUI root and hides it, so a later ShowUI can
        // attach it elsewhere.
        Transform parent = CommonUI.Instance.GetTransform();
        if (transform.parent != parent)
        {
            transform.SetParent(parent);
        }
        gameObject.SetActive(false);
    }
}

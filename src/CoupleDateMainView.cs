/*
 * Runs the dating activity's main panel. It shows a countdown to the activity's end in every time
 * label, refreshed about once a second. It has a quit button, a rules popup, and two tabs that
 * switch between a clothing picker and a task list. The current tab is kept in m_CurTab:
 * RefreshView picks a tab from whether the player has a suit id, and the toggle callback
 * OnClickTab swaps which child view is active. While the panel is enabled, a greeting response
 * event can push it to the first tab.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class CoupleDateMainView : MonoBehaviour
{
    [SerializeField] private List<Toggle> m_Toggles;
    [SerializeField] private SelectClothView m_SelectClothView;
    [SerializeField] private CoupleTaskView m_CoupleTaskView;
    [SerializeField] private GameObject m_SystemInfoPreb;
    [SerializeField] private Text[] m_TimeTexts;

    private float m_CurTime;
    private SystemIntro m_SystemIntro;
    /// <summary>
    /// -1 means no tab has been chosen yet, so the first OnClickTab on a listed toggle always
    /// passes the m_CurTab != tab check.
    /// </summary>
    private int m_CurTab = -1;

    /// <summary>
    /// Built on first use from m_SystemInfoPreb, parented beside this view with zero position,
    /// anchored offset and sizeDelta; later calls reuse that same instance.
    /// </summary>
    private SystemIntro SystemIntro
    {
        get
        {
            if (m_SystemIntro == null)
            {
                GameObject go = Instantiate(m_SystemInfoPreb);
                go.transform.SetParent(transform.parent);
                go.transform.localPosition = Vector3.zero;
                go.transform.localScale = Vector3.one;

                RectTransform rt = go.GetComponent<RectTransform>();
                rt.anchoredPosition3D = Vector3.zero;
                rt.sizeDelta = Vector2.zero;

                m_SystemIntro = go.GetComponent<SystemIntro>();
            }

            return m_SystemIntro;
        }
    }

    private void OnEnable()
    {
        // Subscribed only while enabled and removed in OnDisable with the same handler, so a
        // hidden panel ignores greeting responses.
        EventManager.AddL2UEventListener("L2U_PlayerLoveGreetingRsp", OnHandlePlayerLoveGreetingRsp);
    }

    private void OnDisable()
    {
        EventManager.RemoveL2UEventListener("L2U_PlayerLoveGreetingRsp", OnHandlePlayerLoveGreetingRsp);
    }

    private void Update()
    {
        // Limits the refresh to about once a second; m_CurTime starts at 0, so the first refresh
        // comes once Time.time passes 1.
        if (Time.time - m_CurTime > 1)
        {
            m_CurTime = Time.time;

            TimeSpan timeLeft = ActivityLogic.Instance.GetActivityData().LoveDateData.dtActivityEndCountdown -
                                ServerTime.Instance.CurServerTime;

            // Past the end time the span is negative; clamping it to zero keeps the labels at
            // 00:00:00.
            if (timeLeft.TotalSeconds <= 0)
            {
                timeLeft = TimeSpan.Zero;
            }

            double leftTotalSeconds = timeLeft.TotalSeconds;

            // Hours are not capped at 24, e.g. 90061 seconds gives 25, then 61 % 60 gives 1 minute
            // and 1 second, shown as 25:01:01.
            string text = string.Format("{0:00}:{1:00}:{2:00}",
                (int)(leftTotalSeconds / 3600),
                (int)(leftTotalSeconds % 3600 / 60),
                (int)(leftTotalSeconds % 60));

            for (int i = 0; i < m_TimeTexts.Length; i++)
            {
                m_TimeTexts[i].text = text;
            }
        }
    }

    public void OnClickQuitBtn()
    {
        CoupleDateControl.Instance.Quit();
    }

    public void OnClickTipButton()
    {
        SystemIntro.ShowView(SystemTips.GetIntroContent("Couple_LoveDateRule"));
    }

    private void OnHandlePlayerLoveGreetingRsp()
    {
        // Greetings used today are the configured total minus those left; e.g. with 3 allowed and
        // 2 left this is the first greeting, so the panel moves to tab 0.
        int todayTimes = ServerSetting.LoverDateSetting.greetingTimes -
                         ActivityLogic.Instance.GetActivityData().LoveDateData.nLeftGreetingTimes;
        if (todayTimes == 1)
        {
            m_Toggles[0].isOn = true;
        }
    }

    public void RefreshView()
    {
        // A suit id of 0 selects the clothing tab, any other value the task tab.
        if (ActivityLogic.Instance.GetActivityData().LoveDateData.selfSuitId == 0)
        {
            m_Toggles[0].isOn = true;
        }
        else
        {
            m_Toggles[1].isOn = true;
        }

        // Re-applies the current tab even when the chosen toggle was already on and raised no
        // change, so the task view still reloads its data.
        RefreshTab(m_CurTab);
    }

    public void OnClickTab(Toggle toggle)
    {
        // Only a toggle turning on does anything. It is locked against being clicked off, and any
        // other locked toggle is unlocked.
        if (toggle.isOn)
        {
            // A toggle not in m_Toggles gives -1, which RefreshTab's switch ignores.
            int tab = m_Toggles.IndexOf(toggle);
            if (m_CurTab != tab)
            {
                toggle.interactable = false;
                for (int i = 0; i < m_Toggles.Count; i++)
                {
                    if (i != tab && m_Toggles[i].interactable == false)
                    {
                        m_Toggles[i].interactable = true;
                    }
                }

                m_CurTab = tab;
                RefreshTab(m_CurTab);
            }
        }
    }

    private void RefreshTab(int tab)
    {
        // Index 0 shows the clothing view, and index 1 shows the task view and refreshes its data;
        // other values leave both views unchanged.
        switch (tab)
        {
            case 0:
                m_CoupleTaskView.gameObject.SetActive(false);
                m_SelectClothView.gameObject.SetActive(true);
                break;
            case 1:
                m_CoupleTaskView.gameObject.SetActive(true);
                m_SelectClothView.gameObject.SetActive(false);
                m_CoupleTaskView.RefreshView();
                break;
        }
    }
}

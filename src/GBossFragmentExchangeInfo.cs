/*
 * Shows the list of fragment exchange entries, one element per entry in GuildBossLogic's exchange
 * config, keyed by config id. The elements are built once on the first ShowView(rsp). Each show
 * then scrolls to the top, loads the icons and sets each element's exchanged count from the server
 * record. While the panel is enabled, exchange replies either decrement the matching element and
 * refresh every element's button, or show the error as a tip.
 */
using UnityEngine;
using UnityEngine.UI;
using Protocols;
using StaticData;
using System.Collections.Generic;

public class GBossFragmentExchangeInfo : MonoBehaviour {

    [SerializeField]
    private FragmentExchangeElem m_FragmentExchangeElem;
    [SerializeField]
    private RectTransform m_RectTransform;
    [SerializeField]
    private RectTransform m_ScrollContent;

    /// <summary>
    /// Set before the build, so if the config dictionary is null the elements are never built later
    /// either.
    /// </summary>
    private bool m_HasInited = false;
    /// <summary>
    /// Keyed by exchange config id, which matches rsp.Id in exchange replies and the keys of
    /// ExchangeRewardRecord.
    /// </summary>
    private Dictionary<int, FragmentExchangeElem> m_Elems = new Dictionary<int, FragmentExchangeElem>();

    private void OnEnable() {
        EventManager.AddL2UEventListener<GuildBossPlayeExchangeRsp>(
            "L2U_GuildBossPlayeExchangeRsp",
            OnHandleGuildBossPlayeExchangeRsp);
    }

    private void OnDisable() {
        EventManager.RemoveL2UEventListener<GuildBossPlayeExchangeRsp>(
            "L2U_GuildBossPlayeExchangeRsp",
            OnHandleGuildBossPlayeExchangeRsp);
    }

    private void OnHandleGuildBossPlayeExchangeRsp(GuildBossPlayeExchangeRsp rsp) {
        if (rsp.ErrorCode == EGuildBossErrorCode.ERR_SUCCESS) {
            if (m_Elems != null && m_Elems.ContainsKey(rsp.Id)) {
                FragmentExchangeElem fragmentExchangeElem = m_Elems[rsp.Id];
                // One successful exchange uses one time of that entry. Every element then
                // re-evaluates its button.
                fragmentExchangeElem.RemoveExchangeLeftTimes(1);
            }
            foreach(var item in m_Elems) {
                item.Value.RefreshExchangeBtn();
            }
        } else {
            // The error code's enum name is used as the tips key.
            CommonUI.Instance.TipsBox.ShowOKTipsBox(new TipsBoxContent(
                SystemTips.GetTipsContent(rsp.ErrorCode.ToString()), string.Empty, null), null, false);
        }
    }

    /// <summary>
    /// Only reactivates the panel, with no refresh of counts or icons.
    /// </summary>
    public void ShowView() {
        this.gameObject.SetActive(true);
    }

    public void ShowView(GuildBossPlayerOpenRewardUiRsp rsp) {
        InitUI();
        BackToTop();
        foreach(var item in m_Elems) {
            item.Value.LoadAtlas();
        }
        foreach(var item in m_Elems) {
            // Ids missing from the record, or a null record, are refreshed with 0.
            if (rsp.ExchangeRewardRecord != null && rsp.ExchangeRewardRecord.ContainsKey(item.Key)) {
                m_Elems[item.Key].RefreshLeftTimes(rsp.ExchangeRewardRecord[item.Key]);
            } else {
                m_Elems[item.Key].RefreshLeftTimes(0);
            }
        }
        this.gameObject.SetActive(true);
    }

    private void InitUI() {
        if (m_HasInited == false) {
            m_HasInited = true;
            Dictionary<int, GuildBossFragmentExchangedConf> fragmentExchangedConfDic = GuildBossLogic.Instance.FragmentExchangedConfDic;
            if (fragmentExchangedConfDic != null) {
                foreach(var item in fragmentExchangedConfDic) {
                    GameObject Go = Instantiate(m_FragmentExchangeElem.gameObject);
                    FragmentExchangeElem fragmentExchangeElem = Go.GetComponent<FragmentExchangeElem>();
                    m_Elems.Add(item.Key, fragmentExchangeElem);
                    fragmentExchangeElem.InitUI(item.Value);
                    Transform tempTrans = Go.transform;
                    tempTrans.SetParent(m_RectTransform);
                    tempTrans.localPosition = Vector3.zero;
                    tempTrans.localScale = Vector3.one;
                }
            }
        }
    }

    /// <summary>
    /// Icons are released only when asked. A plain hide keeps them loaded for a quick ShowView().
    /// </summary>
    public void HideView(bool bReleaseAtlas) {
        if (bReleaseAtlas) {
            foreach(var item in m_Elems) {
                item.Value.ReleaseAtlas();
            }
        }
        this.gameObject.SetActive(false);
    }

    private void BackToTop() {
        // Resets only the y of the content position to bring the list to the top.
        Vector3 contentPos = m_ScrollContent.anchoredPosition3D;
        contentPos.y = 0;
        m_ScrollContent.anchoredPosition3D = contentPos;

        ScrollRect parentRect = m_ScrollContent.transform.GetComponentInParent<ScrollRect>();
        if (parentRect != null) {
            // Clears leftover scroll inertia so the list does not drift away from the top again.
            parentRect.velocity = Vector2.zero;
        }
    }
}

/*
 * Runs the guild boss report panel. A stage toggle asks the server for that stage's data, and the
 * response fills the boss info, report list, damage ranking and the player's own totals. While
 * enabled, the panel also takes new reports, added only for the stage on screen, and phase changes
 * that lock or unlock the send button. Report and rank rows are pooled GameObjects, reused across
 * responses and hidden when surplus. RegisterParent must run before ShowView or any response,
 * since both read m_Parent.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Protocols;

public class GBossReportView : MonoBehaviour {

	[SerializeField]
	private GBossMapStageItem m_BossInfo;

	[SerializeField]
	private GBossReportItem m_ReportItemPrefab;

	[SerializeField]
	private GBossReportRankItem m_ReportRankItemPrefab;

	[SerializeField]
	private RectTransform m_ReportItemContainer;

	[SerializeField]
	private RectTransform m_ReportRankItemContainer;

	[SerializeField]
	private Text m_DamageText;

	[SerializeField]
	private Text m_DamageRateText;

	[SerializeField]
	private Text m_DamageRankText;

	[SerializeField]
	private Toggle[] m_Toggles;

	[SerializeField]
	private Button m_SendReportBtn;

	private GuildBossControl m_Parent;

	/// <summary>
	/// Last open-report response, null until the first arrives; it sets the stage that new reports
	/// and the send button refer to.
	/// </summary>
	private GuildBossOpenReportUiRsp m_GuildBossOpenReportUiRsp;

	/// <summary>
	/// Row pools only grow; surplus rows are deactivated, not destroyed.
	/// </summary>
	private List<GameObject> m_ReportItems = new List<GameObject>();

	private List<GameObject> m_ReportRankItems = new List<GameObject>();

	/// <summary>
	/// False during the 10-second cooldown after a report is posted to chat.
	/// </summary>
	private bool m_bSendReportReady = true;

	/// <summary>
	/// Listeners exist only while the panel is active, so the response handler reads the current
	/// phase from GuildBossLogic instead of relying on past notifications.
	/// </summary>
	private void OnEnable() {
		EventManager.AddL2UEventListener<GuildBossOpenReportUiRsp>("L2U_GuildBoss_PlayerOpenReportUiRsp", OnHandleGuildBossPlayerOpenReportUiRsp);
		EventManager.AddL2UEventListener<GuildBossReportNtf>("L2U_GuildBoss_ReportNtf", OnHandleGuildBossReportNtf);
		EventManager.AddL2UEventListener<GuildBossPhaseNtf>("L2U_GuildBoss_PhaseNtf", OnHandleGuildBossPhaseNtf);
	}

	private void OnDisable() {
		EventManager.RemoveL2UEventListener<GuildBossOpenReportUiRsp>("L2U_GuildBoss_PlayerOpenReportUiRsp", OnHandleGuildBossPlayerOpenReportUiRsp);
		EventManager.RemoveL2UEventListener<GuildBossReportNtf>("L2U_GuildBoss_ReportNtf", OnHandleGuildBossReportNtf);
		EventManager.RemoveL2UEventListener<GuildBossPhaseNtf>("L2U_GuildBoss_PhaseNtf", OnHandleGuildBossPhaseNtf);
	}

	private void OnHandleGuildBossPhaseNtf(GuildBossPhaseNtf ntf) {
		// The button is usable only in the Start or Idle phase.
		m_SendReportBtn.interactable = (ntf.Phase == GuildBossPhase.Start) || (ntf.Phase == GuildBossPhase.Idle);
	}

	private void OnHandleGuildBossReportNtf(GuildBossReportNtf ntf) {
		// Only reports for the stage currently shown are appended; before the first open-report
		// response none is shown, and that response shows the cached ones.
		if(m_GuildBossOpenReportUiRsp != null && ntf.StageIndex == m_GuildBossOpenReportUiRsp.StageIndex && ntf.report != null) {
			CheckCreateExtraReportItem(ntf.report);
		}
	}

	private void OnHandleGuildBossPlayerOpenReportUiRsp(GuildBossOpenReportUiRsp rsp) {
		m_GuildBossOpenReportUiRsp = rsp;

		RefreshBossInfo();

		// The report rows come from GuildBossLogic's cache for the stage, not from the response.
		CheckCreateReportItem(GuildBossLogic.Instance.GetReportsByStageId(rsp.StageIndex));
		CheckCreateReportRankItem(rsp.rank);

		m_DamageText.text = rsp.MyTotalDamgeValue.ToString();
		m_DamageRateText.text = (int)(rsp.MyTotalDamgeRate * 100) / 100f + "%";
		// A negative rank means the player is unranked and shows the "All_HasNot" text.
		m_DamageRankText.text = rsp.MyRank >= 0 ? rsp.MyRank.ToString() : SystemTips.GetTipsContent("All_HasNot");

		m_SendReportBtn.interactable = GuildBossLogic.Instance.State == GuildBossPhase.Start
			|| GuildBossLogic.Instance.State == GuildBossPhase.Idle;
	}

	public void RegisterParent(GuildBossControl parent) {
		m_Parent = parent;
	}

	public void RefreshBossInfo() {
		m_BossInfo.ShowView(m_GuildBossOpenReportUiRsp.StageIndex, 
			m_Parent.GetLeftBloodPerByStageId(m_GuildBossOpenReportUiRsp.StageIndex), m_Parent.GetFightingStageId());
	}

	public void ShowView() {
		for(int i = 0, icnt = m_Toggles.Length; i < icnt; i++) {
			m_Toggles[i].isOn = false;
		}

		int id = m_Parent.GetFightingStageId();

		// Clamps the fighting stage id into 1..toggle count; id 0 selects the first toggle, and id
		// 7 with five toggles selects the last.
		m_Toggles[Mathf.Clamp(id, 1, m_Toggles.Length) - 1].isOn = true;

		gameObject.SetActive(true);
	}

	public void HideView() {
		gameObject.SetActive(false);
	}

	public void OnToggleChange(Toggle toggle) {
		if(toggle.isOn) {
			CommonUI.Instance.NetWaitControl.StartWaiting(ProtoID.CMD_GUILDBOSS_OPEN_REPORT_UI_RSP);

			GuildBossOpenReportUiReq req = new GuildBossOpenReportUiReq();
			// The stage index is the toggle's position plus one, so m_Toggles must be ordered as
			// stages 1, 2, 3 and so on.
			req.StageIndex = new List<Toggle>(m_Toggles).IndexOf(toggle) + 1;

			ClientNet.SendMessage(req);
		}
	}

	public void OnClickSendReportBtn() {
		CommonUI.Instance.TipsBox.ShowYesNoTipsBox(new TipsBoxContent(SystemTips.GetTipsContent("GuildBoss_ReportDesc", GuildBossLogic.Instance.BossConf.Name, 
				GBossReportItem.GetBossDifficultStr(m_GuildBossOpenReportUiRsp.StageIndex)), string.Empty, null), () => {
					// Within the cooldown, a confirmation shows a warning bubble instead of
					// posting.
					if(m_bSendReportReady) {
						ChatLogic.Instance.SendPlayerChatReq(EChatChannel.DanceGroup, false, 0, 
							SystemTips.GetTipsContent("GuildBoss_DanceGroupReportDesc", 
								GamePlayer.MainPlayer.PlayerAttr.AttrData.Name, 
								GuildBossLogic.Instance.BossConf.Name, 
								GBossReportItem.GetBossDifficultStr(m_GuildBossOpenReportUiRsp.StageIndex), 
								m_GuildBossOpenReportUiRsp.MyTotalDamgeValue.ToString(), 
								((int)(m_GuildBossOpenReportUiRsp.MyTotalDamgeRate * 100) / 100f) + "%", 
								m_GuildBossOpenReportUiRsp.MyRank >= 0 ? m_GuildBossOpenReportUiRsp.MyRank.ToString() 
									: SystemTips.GetTipsContent("All_HasNot")), string.Empty, 0);

						m_bSendReportReady = false;

						// Invoke finds RecoverySendReport by name, so renaming that method would
						// stop the cooldown from ever ending.
						Invoke("RecoverySendReport", 10f);
					} else {
						CommonUI.Instance.BubbleTips.Push(SystemTips.GetTipsContent("GuildBoss_WarReportsFrequently"), false);
					}
				}, null, false
			);
	}

	public void OnClickCloseBtn() {
		HideView();
	}

	/// <summary>
	/// Uses only inactive pooled rows or new instances, so rows already shown stay. With 3 inactive
	/// rows and 1 report, the first 2 are dropped from the working list and the last is used. With
	/// 1 inactive row and 3 reports, 2 rows are instantiated.
	/// </summary>
	private void CheckCreateExtraReportItem(List<BossReport> bossReports) {
		List<GameObject> unactiveGos = new List<GameObject>();

		for(int i = 0, icnt = m_ReportItems.Count; i < icnt; i++) {
			if(!m_ReportItems[i].activeSelf) {
				unactiveGos.Add(m_ReportItems[i]);
			}
		}

		if(unactiveGos.Count > bossReports.Count) {
			unactiveGos.RemoveRange(0, unactiveGos.Count - bossReports.Count);
		} else {
			int existCount = unactiveGos.Count;
			for(int i = 0, icnt = bossReports.Count; i < icnt; i++) {
				if(i < existCount) {
					unactiveGos[i].SetActive(true);
				} else {
					GameObject go = Instantiate(m_ReportItemPrefab.gameObject);
					m_ReportItems.Add(go);

					unactiveGos.Add(go);
				}	
			}
		}

		for(int i = 0, icnt = bossReports.Count; i < icnt; i++) {
			Transform trans = unactiveGos[i].transform;
			trans.SetParent(m_ReportItemContainer);
			GlobalFunc.InitialTransform(trans);
			// Making each row the first sibling puts the newer reports above the older ones.
			trans.SetAsFirstSibling();

			unactiveGos[i].GetComponent<GBossReportItem>().ShowView(bossReports[i], 396);
		}
	}

	/// <summary>
	/// Reuses pooled rows by position, hiding rows past the report count and instantiating missing
	/// ones. Each row is made first sibling in turn, so reports A, B, C show as C, B, A.
	/// </summary>
	private void CheckCreateReportItem(List<BossReport> bossReports) {
		if(m_ReportItems.Count > bossReports.Count) {
			for(int i = bossReports.Count, icnt = m_ReportItems.Count; i < icnt; i++) {
				m_ReportItems[i].SetActive(false);
			}
		} else {
			int existCount = m_ReportItems.Count;
			for(int i = 0, icnt = bossReports.Count; i < icnt; i++) {
				if(i < existCount) {
					m_ReportItems[i].SetActive(true);
				} else {
					GameObject go = Instantiate(m_ReportItemPrefab.gameObject);
					m_ReportItems.Add(go);
				}
			}
		}

		for(int i = 0, icnt = bossReports.Count; i < icnt; i++) {
			Transform trans = m_ReportItems[i].transform;
			trans.SetParent(m_ReportItemContainer);
			GlobalFunc.InitialTransform(trans);
			trans.SetAsFirstSibling();

			// 396 is the text width handed to the item's sizing.
			m_ReportItems[i].GetComponent<GBossReportItem>().ShowView(bossReports[i], 396);
		}
	}

	private void CheckCreateReportRankItem(List<Damager> damagers) {
		if(m_ReportRankItems.Count > damagers.Count) {
			for(int i = damagers.Count, icnt = m_ReportRankItems.Count; i < icnt; i++) {
				m_ReportRankItems[i].SetActive(false); 
			}
		} else {
			int existCount = m_ReportRankItems.Count;
			for(int i = 0, icnt = damagers.Count; i < icnt; i++) {
				if(i < existCount) {
					m_ReportRankItems[i].SetActive(true);
				} else {
					m_ReportRankItems.Add(Instantiate(m_ReportRankItemPrefab.gameObject));
				}
			}
		}

		// The list index i is passed as the zero-based rank, so rows keep the list's order.
		for(int i = 0, icnt = damagers.Count; i < icnt; i++) {
			m_ReportRankItems[i].GetComponent<GBossReportRankItem>().ShowView(damagers[i], i);

			Transform trans = m_ReportRankItems[i].transform;
			trans.SetParent(m_ReportRankItemContainer);
			GlobalFunc.InitialTransform(trans);
		}
	}

	private void RecoverySendReport() {
		m_bSendReportReady = true;
	}
}

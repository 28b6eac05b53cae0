/*
 * Shows one line of the guild boss battle report. A BossReport becomes a localized sentence chosen
 * by its type and is written into the text. One frame later the item sizes its LayoutElement to
 * that text. The sizing runs as a coroutine on GameMain.maingame rather than on this item, so it
 * is kept in m_Coroutine and can be stopped on a repeat ShowView or on destroy.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Protocols;

public class GBossReportItem : MonoBehaviour {

	[SerializeField]
	private Text m_ReportText;

	[SerializeField]
	private LayoutElement m_LayoutElement;

	/// <summary>
	/// Handle of the pending sizing pass; null when none has been started.
	/// </summary>
	private Coroutine m_Coroutine = null;

	public void ShowView(BossReport bossReport, float width) {
		m_ReportText.text = GetReportStr(bossReport);

		m_ReportText.rectTransform.sizeDelta = new Vector2(width, m_ReportText.rectTransform.sizeDelta.y);
		gameObject.SetActive(true);

		// A second ShowView before the earlier pass ran stops that pass, so only the latest width
		// is applied.
		if(m_Coroutine != null) {
			GameMain.maingame.StopCoroutine(m_Coroutine);
			m_Coroutine = null;
		}

		m_Coroutine = GameMain.maingame.StartCoroutine(LateShowView(width));
	}

	public void HideView() {
		this.gameObject.SetActive(false);
	}

	// The pending layout pass runs on GameMain.maingame, so it is stopped when this item goes.
	private void OnDestroy() {
		if(m_Coroutine != null && GameMain.maingame != null) {
			GameMain.maingame.StopCoroutine(m_Coroutine);
		}
	}

	/// <summary>
	/// Waits one frame before reading the text's preferredHeight, then gives the layout element the
	/// given width and that height so the container reserves room for the wrapped text.
	/// </summary>
	private IEnumerator LateShowView(float width) {
		yield return null;

		m_LayoutElement.preferredWidth = width;
		m_LayoutElement.preferredHeight = m_ReportText.preferredHeight;
	}

	/// <summary>
	/// Each report type fills its own tips template, with the time as 24-hour HH:mm:ss; an unknown
	/// type gives an empty string.
	/// </summary>
	private string GetReportStr(BossReport bossReport) {
		switch(bossReport.type) {
		case ReportType.Damage:
			// The third argument joins the difficulty part, two spaces and the music name; a null
			// difficulty part concatenates as empty, leaving the spaces before the name.
			return SystemTips.GetTipsContent("GuildBoss_ReportDamage",
				bossReport.dt.ToString("HH:mm:ss"),
				bossReport.RoleName,
				GetGuildBossDifficultPart(bossReport.Difficult, (int)bossReport.Difficult) + "  " + bossReport.MusicName,
				GuildBossLogic.Instance.BossConf.Name,
				GetBossDifficultStr(bossReport.StageIndex),
				bossReport.DamageVaule.ToString());
		case ReportType.FirstFight:
			return SystemTips.GetTipsContent("GuildBoss_ReportFirstFight",
				bossReport.dt.ToString("HH:mm:ss"), bossReport.RoleName, GuildBossLogic.Instance.BossConf.Name,
				GetBossDifficultStr(bossReport.StageIndex));
		case ReportType.KillBoss:
			return SystemTips.GetTipsContent("GuildBoss_ReportKillBoss",
				bossReport.dt.ToString("HH:mm:ss"), GuildBossLogic.Instance.BossConf.Name,
				GetBossDifficultStr(bossReport.StageIndex), bossReport.RoleName);
		case ReportType.OpenNewStage:
			return SystemTips.GetTipsContent("GuildBoss_ReportOpenNewStage", 
				bossReport.dt.ToString("HH:mm:ss"), GuildBossLogic.Instance.BossConf.Name,
				GetBossDifficultStr(bossReport.StageIndex));
		case ReportType.PassAllStage:
			return SystemTips.GetTipsContent("GuildBoss_ReportPassAllStage",
				bossReport.dt.ToString("HH:mm:ss"), GuildBossLogic.Instance.BossConf.Name);
		default:
			return string.Empty;
		}
	}

	/// <summary>
	/// Returns the difficulty name and star count through the "GuildBoss_PartReportInfo" template,
	/// or null when the difficulty is not Easy, Normal or Hard or when star is 0.
	/// </summary>
	private string GetGuildBossDifficultPart(EDifficulty difficulty, int star) {
		string difficultStr = null;

		switch(difficulty) {
		case EDifficulty.Easy:
			difficultStr = SystemTips.GetTipsContent("All_Easy");
			break;
		case EDifficulty.Normal:
			difficultStr = SystemTips.GetTipsContent("All_Normal");
			break;
		case EDifficulty.Hard:
			difficultStr = SystemTips.GetTipsContent("All_Hard");
			break;
		}

		if(difficultStr != null && star != 0) {
			return SystemTips.GetTipsContent("GuildBoss_PartReportInfo", 
				               difficultStr, star.ToString());
		}

		return null;
	}

	/// <summary>
	/// Maps stages 1 to 5 to their tier names; any other index, including 0, gives an empty string.
	/// It is public so the report view shows the same names.
	/// </summary>
	public static string GetBossDifficultStr(int stageIndex) {
		switch(stageIndex) {
		case 1:
			return SystemTips.GetTipsContent("GuildBoss_Common");
		case 2:
			return SystemTips.GetTipsContent("GuildBoss_Elite");
		case 3:
			return SystemTips.GetTipsContent("GuildBoss_Brave");
		case 4:
			return SystemTips.GetTipsContent("GuildBoss_Hero");
		case 5:
			return SystemTips.GetTipsContent("GuildBoss_King");
		default:
			return string.Empty;
		}
	}
}

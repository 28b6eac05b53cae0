/*
 * Shows the prompt for when no boss has been picked. Its select button requests a full pick
 * (SelectBossActor.All) and waits for the select-boss response. Closing can also hide the parent
 * box.
 */
using UnityEngine;
using UnityEngine.UI;
using Protocols;

public class GBossUnSelectView : MonoBehaviour {

	[SerializeField]
	private Text m_TipsText;

	private GBossBox m_Parent;

	public void RegisterParent(GBossBox parent) {
		m_Parent = parent;
	}

	public void ShowView() {
		m_TipsText.text = SystemTips.GetIntroContent("GuildBoss_UnSelectView");

		gameObject.SetActive(true);
	}

	public void HideView(bool bCloseParent) {
		gameObject.SetActive(false);

		if(bCloseParent) {
			m_Parent.HideView();
		}
	}

	public void OnClickSelectBtn() {
		GuildBossSelectBossReq req = new GuildBossSelectBossReq();
		req.RoleId = GamePlayer.MainPlayer.PlayerAttr.AttrData.RoleId;
		req.Select = SelectBossActor.All;

		ClientNet.SendMessage(req);

		CommonUI.Instance.NetWaitControl.StartWaiting(ProtoID.CMD_GUILDBOSS_SELECT_BOSS_RSP);
	}

	public void OnClickCloseBtn() {
		HideView(true);
	}
}

/*
 * Shows the boss picked for the guild: the egg element and stars from the current boss config, and
 * the dance mode and difficulty stars from the BossInfo. It also shows the guild-resource costs of
 * changing the egg or the mode. The change buttons send a select-boss request for the role or the
 * mode and start a network wait for the response. The countdown to the end of the select phase is
 * rewritten every frame through the parent, so RegisterParent must run before the view becomes
 * active.
 */
using UnityEngine;
using UnityEngine.UI;
using Protocols;

public class GBossSelectView : MonoBehaviour {

	[SerializeField]
	private Image m_EggImg;

	[SerializeField]
	private Sprite[] m_EggSprites;

	[SerializeField]
	private GameObject[] m_EggStar;

	[SerializeField]
	private Text m_EggName;

	[SerializeField]
	private Text m_CountDownText;

	[SerializeField]
	private Text m_BossDescText;

	[SerializeField]
	private Text m_DanceModeText;

	[SerializeField]
	private Image[] m_DifficultyStarImgs;

	[SerializeField]
	private Text m_ChangeEggCostText;

	[SerializeField]
	private Text m_ChangeModCostText;

	[SerializeField]
	private GBossRandomMusic m_RandomMusic;

	private GBossBox m_Parent;

	private void Update() {
		// Rebuilt each frame from SelectEndTime, so GuildBossPhaseNtf must be set while the view
		// is active.
		m_CountDownText.text = SystemTips.GetTipsContent("GuildBoss_DefendersTurnOnCountdown") + 
			m_Parent.GetLeftTime(GuildBossLogic.Instance.GuildBossPhaseNtf.SelectEndTime);
	}

	public void RegisterParent(GBossBox parent) {
		m_Parent = parent;
	}

	public void ShowView(GuildBossSelectBossOpenUiRsp rsp) {
		ShowView(rsp.Boss);
	}

	public void ShowView(BossInfo bossInfo) {
		m_CountDownText.text = SystemTips.GetTipsContent("GuildBoss_DefendersTurnOnCountdown") + 
			m_Parent.GetLeftTime(GuildBossLogic.Instance.GuildBossPhaseNtf.SelectEndTime);
			
		StaticData.GuildBossBossRewardConf conf = GuildBossLogic.Instance.BossConf;

		// Without a boss config, the egg, stars and description keep their previous content; only
		// the mode, difficulty and costs are refreshed.
		if(conf != null) {
			for(int i = 0, icnt = m_EggStar.Length; i < icnt; i++) {
				m_EggStar[i].SetActive(i < conf.Star);
			}

			// Eggs 1 to 5 map to sprites 0 to 4, so m_EggSprites needs at least five entries;
			// other values leave the previous name and sprite.
			switch(conf.Egg) {
			case 1 :
				m_EggName.text = SystemTips.GetTipsContent("GuildBoss_FireBoss");
				m_EggImg.sprite = m_EggSprites[0];
				break;
			case 2 :
				m_EggName.text = SystemTips.GetTipsContent("GuildBoss_WaterBoss");
				m_EggImg.sprite = m_EggSprites[1];
				break;
			case 3 :
				m_EggName.text = SystemTips.GetTipsContent("GuildBoss_GoldBoss");
				m_EggImg.sprite = m_EggSprites[2];
				break;
			case 4 :
				m_EggName.text = SystemTips.GetTipsContent("GuildBoss_WoodBoss");
				m_EggImg.sprite = m_EggSprites[3];
				break;
			case 5 :
				m_EggName.text = SystemTips.GetTipsContent("GuildBoss_SoilBoss");
				m_EggImg.sprite = m_EggSprites[4];
				break;
			}

			m_EggImg.SetNativeSize();
		
			m_BossDescText.text = SystemTips.GetTipsContent("GuildBoss_CongratulationsGettingBoss", conf.Star.ToString());

			m_RandomMusic.SetMusicDifficulty(conf.Star);
		}

		m_DanceModeText.text = SystemTips.GetTipsContent("DanceMode_" + bossInfo.Mod.ToString());

		for(int i = 0, icnt = m_DifficultyStarImgs.Length; i < icnt; i++) {
			// Shows the first N stars, where N is the difficulty enum's integer value.
			m_DifficultyStarImgs[i].gameObject.SetActive(i < (int)(bossInfo.Difficulty));
		}

		StaticData.GuildBossSelectPhaseConf selectPhaseConf = GuildBossLogic.Instance.GetGuildBossSelectPhaseConf();
		if(selectPhaseConf != null) {
			SetChangeCost(0, selectPhaseConf.SelectBossCostGuildResNum, 0, selectPhaseConf.SelectModCostGuildResNum);
		}

		gameObject.SetActive(true);
	}

	public void HideView(bool bCloseParent) {
		gameObject.SetActive(false);

		if(bCloseParent) {
			m_Parent.HideView();
		}
	}

	/// <summary>
	/// Only the two counts reach the texts, and both use the "GuildBoss_ModifyConsumption"
	/// template.
	/// </summary>
	private void SetChangeCost(int changeEggCostItemId, int changeEggCostItemNum, int changeModCostItemId, int changeModCostItemNum) {
		m_ChangeEggCostText.text = SystemTips.GetTipsContent("GuildBoss_ModifyConsumption", changeEggCostItemNum.ToString());
		m_ChangeModCostText.text = SystemTips.GetTipsContent("GuildBoss_ModifyConsumption", changeModCostItemNum.ToString());
	}

	public void OnClickChangeBtn(int flag) {
		CommonUI.Instance.NetWaitControl.StartWaiting(ProtoID.CMD_GUILDBOSS_SELECT_BOSS_RSP);

		GuildBossSelectBossReq req = new GuildBossSelectBossReq();
		req.RoleId = GamePlayer.MainPlayer.PlayerAttr.AttrData.RoleId;
		// flag 0 asks to change the role; any other value asks to change the mode.
		req.Select = flag == 0 ? SelectBossActor.Role : SelectBossActor.Mod;

		ClientNet.SendMessage(req);
	}

	public void OnClickCloseBtn() {
		HideView(true);
	}

	public void OnClickTipsBtn() {
		m_Parent.ShowSystemIntro(SystemTips.GetIntroContent("GuildBoss_UnSelectView"));
	}
}

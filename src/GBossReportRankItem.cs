/*
 * Fills one row of the damage ranking from a Damager: the rank badge, face, sex icon and numeric
 * columns. It keeps the role id so that a click on the head can open the operate panel for another
 * player. The rank index is zero-based; the first three ranks use medal sprites and later ranks
 * are built from digit sprites.
 */
using UnityEngine;
using UnityEngine.UI;
using Protocols;

public class GBossReportRankItem : MonoBehaviour {
	
	[SerializeField]
	private GameObject m_ImgRankTxtGo;

	[SerializeField]
	private Image[] m_ImgTxtRank; 

	[SerializeField]
	private Image m_ImgRank;

	[SerializeField]
	private Sprite[] m_SprNums;

	[SerializeField]
	private Sprite[] m_SprRanks;

	[SerializeField]
	private FaceItem m_FaceItem;

	[SerializeField]
	private Text m_ScoutLevelText;

	[SerializeField]
	private Text m_FightCountText;

	[SerializeField]
	private Text m_TotalDamageText;

	[SerializeField]
	private Text m_DamageRateText;

	[SerializeField]
	private Image m_SexImg;

	/// <summary>
	/// Role shown by the row's last ShowView; compared with the main player's id on a head click.
	/// </summary>
	private ulong m_RoleId;

	public void ShowView(Damager damager, int idx) {
		m_RoleId = damager.RoleId;

		SetRankImage(idx);

		// Rows are reused, so the previous face is released before the new one loads.
		m_FaceItem.RelaseImage();
		m_FaceItem.InitImageItem(damager.RoleId, damager.sex);

		m_SexImg.sprite = CommonUI.Instance.GetSexSmallSprite(damager.sex);
		m_SexImg.SetNativeSize();

		m_ScoutLevelText.text = damager.ScountLevel.ToString();
		m_FightCountText.text = damager.FightTimes.ToString();
		m_TotalDamageText.text = damager.DamageValue.ToString();
		// Truncates to two decimals: 12.3456 becomes 1234 after the int cast, then 12.34, shown as
		// "12.34%".
		m_DamageRateText.text = ((int)(damager.DamageRate * 100) / 100f) + "%";

		gameObject.SetActive(true);
	}

	public void HideView() {
		m_FaceItem.RelaseImage ();

		gameObject.SetActive(false);
	}

	public void OnClickHead() {
		// A click on one's own head does nothing.
		if(m_RoleId != GamePlayer.MainPlayer.PlayerAttr.AttrData.RoleId) {
			CommonUI.Instance.OperatePanel.InitView(EOperateFromType.None, null, m_RoleId);
		}
	}

	private void SetRankImage(int rankIndex) {
		if(rankIndex < 3) {
			m_ImgRankTxtGo.SetActive(false);
			m_ImgRank.sprite = GetRankSprite(rankIndex);
			m_ImgRank.gameObject.SetActive(true);
			m_ImgRank.SetNativeSize();
		} else {
			m_ImgRankTxtGo.SetActive(true);

			// The rank shown is rankIndex + 1. For rankIndex 11 the rank is 12: tens digit 1,
			// units digit 2. For rankIndex 5 the tens digit is 0, so its image is hidden and "6"
			// remains. Each digit is taken modulo 10, so only two digits are drawn.
			int digit = (rankIndex + 1) / 10 % 10;
			m_ImgTxtRank[0].gameObject.SetActive(digit == 0 ? false : true);
			m_ImgTxtRank[0].sprite = GetRankNumSpr(digit);

			digit = (rankIndex + 1) % 10;
			m_ImgTxtRank[1].sprite = GetRankNumSpr(digit);

			m_ImgRank.gameObject.SetActive(false);
		} 
	}

	private Sprite GetRankNumSpr(int index) {
		if(index < 10) {
			return m_SprNums[index];
		} else {
			GlobalFunc.LogError("index is not available: " + index);
			return null;
		}
	}

	private Sprite GetRankSprite(int index) {
		if(index < 3) {
			return m_SprRanks[index];
		} else {
			GlobalFunc.LogError("index is not available: " + index);
			return null;
		}
	}
}

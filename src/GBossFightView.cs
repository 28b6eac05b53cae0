/*
 * Drives the guild boss fight panel for one stage. ShowView takes the server's stage snapshot and
 * stores the damage total, change-mode counts and stage id, then fills the boss header, dance
 * mode, rewards, damage rank, reports and blood bar from that data and from GuildBossLogic. Button
 * clicks send requests to the server. The replies and report notices come back as L2U events,
 * which are subscribed only while the object is enabled, and their handlers update the same stored
 * fields and pooled item lists. RegisterParent must run before the panel is shown, because Update,
 * RefreshBlood and several handlers call into m_Parent.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using StaticData;
using Protocols;

public class GBossFightView : MonoBehaviour {

    [SerializeField]
    private Text m_CountDownText;
    [SerializeField]
    private Text m_BossNameText;
    [SerializeField]
    private GameObject[] m_BossStars;
    [SerializeField]
    private Toggle m_RewardToggle;
    [SerializeField]
    private Toggle m_RankToggle;
    [SerializeField]
    private Toggle m_ReportToggle;
    [SerializeField]
    private GameObject[] m_Difficults;
    [SerializeField]
    private Text m_DanceModeText;
    [SerializeField]
    private Text m_ChangeDanceNumText;
    [SerializeField]
    private Slider m_BossBlood;
    [SerializeField]
    private Button m_StartFightBtn;
    [SerializeField]
    private Button m_ChangeBtn;
    [SerializeField]
    private Button m_UpgradeBtn;
    [SerializeField]
    private GameObject m_ChallengeRewardPrefab;
    [SerializeField]
    private GameObject m_RewardInfo;
    [SerializeField]
    private GameObject m_RankInfo;
    [SerializeField]
    private GameObject m_ReportInfo;
    [SerializeField]
    private RankModelView m_RankModelView;
    [SerializeField]
    private GameObject m_RewardItemPreb;
    [SerializeField]
    private GameObject m_DamageBaseItemPreb;
    [SerializeField]
    private GameObject m_ReportItemPreb;
    [SerializeField]
    private RectTransform m_RewardContainer;
    [SerializeField]
    private RectTransform m_RankContainer;
    [SerializeField]
    private RectTransform m_ReportContainer;
    [SerializeField]
    private Text m_BossBloodText;
    [SerializeField]
    private GBossRandomMusic m_RandomMusic;

    /// <summary>
    /// Set only by RegisterParent. Supplies the remaining blood percent, the countdown text and the
    /// intro popup.
    /// </summary>
    private GuildBossControl m_Parent;
    private string m_BossName;

    /// <summary>
    /// Reward items for the player's sex. They are kept between refreshes so that LoadAtlas and
    /// ReleaseAtlas can pair each entry with the pooled item at the same index.
    /// </summary>
    private List<GameItemBase> m_StageRewards = new List<GameItemBase>();
    /// <summary>
    /// Pooled UI objects. Extra objects are hidden rather than destroyed, so each list only grows
    /// and its first N entries are reused on later refreshes.
    /// </summary>
    private List<GameObject> m_StageRewardItems = new List<GameObject>();
    private List<GameObject> m_RankItems = new List<GameObject>();
    private List<GameObject> m_ReportItems = new List<GameObject>();
    private GBossChallengeRewardView m_BossChallengeRewardView;

    private int m_MaxFreeChangeModTimes;
    /// <summary>
    /// Counts change-mode uses, paid ones included, because the change handler increments it on
    /// every reply.
    /// </summary>
    private int m_AlreayUseFeeChangeModTimes;
    private int m_StageId;
    private int m_TotalDamageValue;

    /// <summary>
    /// Instantiates the challenge reward prefab on first access only, parents it under this panel
    /// and stretches its rect. Later reads return the cached component.
    /// </summary>
    private GBossChallengeRewardView BossChallengeRewardView {
        get {
            if (m_BossChallengeRewardView == null) {
                GameObject Go = Instantiate(m_ChallengeRewardPrefab);
                Go.transform.SetParent(transform);
                RectTransform rect = Go.GetComponent<RectTransform>();
                if (rect != null) {
                    rect.offsetMin = new Vector2(0, 0);
                    rect.offsetMax = new Vector2(1, 1);
                    GlobalFunc.InitialRectTransform(rect);
                }
                m_BossChallengeRewardView = Go.GetComponent<GBossChallengeRewardView>();
            }
            return m_BossChallengeRewardView;
        }
    }

    /// <summary>
    /// Subscriptions live only while the panel is enabled, so replies that arrive while it is
    /// hidden are not handled here.
    /// </summary>
    private void OnEnable() {
        EventManager.AddL2UEventListener<GuildBossPlayerOpenStageRewardRsp>(
            "L2U_GuildBoss_PlayerOpenStageRewardRsp",
            OnHandleGuildBossPlayerOpenStageRewardRsp);
        EventManager.AddL2UEventListener(
            "L2U_GuildBoss_PlayerUpGradeRsp",
            OnHandleGuildBossPlayerUpGradeRsp);
        EventManager.AddL2UEventListener<GuildBossPlayerChangeModRsp>(
            "L2U_GuildBoss_PlayerChangeModRsp",
            OnHandleGuildBossPlayerChangeModRsp);
        EventManager.AddL2UEventListener<GuildBossReportNtf>(
            "L2U_GuildBoss_ReportNtf",
            OnHandleGuildBossReportNtf);
    }

    private void OnDisable() {
        EventManager.RemoveL2UEventListener<GuildBossPlayerOpenStageRewardRsp>(
            "L2U_GuildBoss_PlayerOpenStageRewardRsp",
            OnHandleGuildBossPlayerOpenStageRewardRsp);
        EventManager.RemoveL2UEventListener(
            "L2U_GuildBoss_PlayerUpGradeRsp",
            OnHandleGuildBossPlayerUpGradeRsp);
        EventManager.RemoveL2UEventListener<GuildBossPlayerChangeModRsp>(
            "L2U_GuildBoss_PlayerChangeModRsp",
            OnHandleGuildBossPlayerChangeModRsp);
        EventManager.RemoveL2UEventListener<GuildBossReportNtf>(
            "L2U_GuildBoss_ReportNtf",
            OnHandleGuildBossReportNtf);
    }

    /// <summary>
    /// Shows the countdown every frame, but only during the Start phase. In any other phase the
    /// text is cleared.
    /// </summary>
    private void Update() {
        if (GuildBossLogic.Instance.State == GuildBossPhase.Start) {
            m_CountDownText.text = SystemTips.GetTipsContent("GuildBoss_ChallengeOver") +
                m_Parent.GetLeftTime(GuildBossLogic.Instance.GuildBossPhaseNtf.StartEndTime);
        } else {
            m_CountDownText.text = string.Empty;
        }
    }

    public void RegisterParent(GuildBossControl parent) {
        m_Parent = parent;
    }

    /// <summary>
    /// 显示总面板数据
    /// </summary>
    public void ShowView(GuildBossPlayerOpenBossStageUiRsp rsp) {
        // Stored so that the reward reply handler can pass it on later.
        m_TotalDamageValue = rsp.TotalDamgeValue;

        GuildBossFightPhaseConf bossFightConf = GuildBossLogic.Instance.GetBossFightPhaseConf();
        if (bossFightConf != null) {
            // If the fight phase config is missing, the previous maximum is kept (0 on the first
            // show), so no free changes are shown.
            m_MaxFreeChangeModTimes = bossFightConf.MaxFeeChangeModTimes;
        }
        m_AlreayUseFeeChangeModTimes = rsp.AlreayUseFeeChangeModTimes;
        m_StageId = rsp.StageId;

        GuildBossBossRewardConf bossConf = GuildBossLogic.Instance.BossConf;
        if (bossConf != null) {
            m_BossName = bossConf.Name;
            m_BossNameText.text = m_BossName;
            for (int i = 0; i < m_BossStars.Length; i++) {
                // Lights the first Star objects. For example, Star 3 with five star objects shows
                // the first three.
                m_BossStars[i].SetActive(i < bossConf.Star);
            }
            // 设置随机音乐的Boss难度
            m_RandomMusic.SetMusicDifficulty(bossConf.Star);
        }

        // Fighting and changing mode are allowed only in the Start phase. Upgrading also needs the
        // stage not to be upgraded already.
        m_StartFightBtn.interactable = GuildBossLogic.Instance.State == GuildBossPhase.Start;
        m_ChangeBtn.interactable = GuildBossLogic.Instance.State == GuildBossPhase.Start;
        m_UpgradeBtn.interactable = (GuildBossLogic.Instance.State == GuildBossPhase.Start) && !rsp.IsUpGrade;

        RefreshDanceMod(rsp.Boss.Mod, rsp.Boss.Difficulty);
        // Must run before LoadAtlas, which indexes m_StageRewardItems by m_StageRewards.Count and
        // needs the pool to be at least that large.
        RefreshRewardInfo();
        RefreshRankInfo(rsp.DamageRank);
        RefreshReportInfo();

        m_RankToggle.isOn = false;
        // Opens the panel on the reward tab, with the other two tabs off.
        m_RewardToggle.isOn = true;
        m_ReportToggle.isOn = false;

        RefreshBlood();
        LoadAtlas();
        this.gameObject.SetActive(true);

        // 加载模型
        m_RankModelView.ShowModels(GuildBossLogic.Instance.BossAttrData, null);
    }

    /// <summary>
    /// 刷新Boss血量
    /// </summary>
    public void RefreshBlood() {
        // The parent returns a percentage from 0 to 100. Dividing by 100 turns it into the
        // slider's 0 to 1 range.
        m_BossBlood.value = m_Parent.GetLeftBloodPerByStageId(m_StageId) / 100f;
        GuildBossStageConf stageConf = GuildBossLogic.Instance.GetBossStageConfByStageId(m_StageId);
        if (stageConf != null) {
            // Converts the percentage back to a point value and truncates it. For example, Blood
            // 20000 at 40 percent gives (int)8000, shown as "8000/20000".
            m_BossBloodText.text = (int)(stageConf.Blood * 
                m_Parent.GetLeftBloodPerByStageId(m_StageId) / 100f) +  "/" + stageConf.Blood;
        }
    }

    private void RefreshDanceMod(EDanceMode mode, EDifficulty difficulty) {
        // Clamped at zero so that uses beyond the free limit never show a negative count. For
        // example, max 3 with 5 used shows 0 of 3.
        int tempLeftTimes = Mathf.Max(0, m_MaxFreeChangeModTimes - m_AlreayUseFeeChangeModTimes);
        m_ChangeDanceNumText.text = SystemTips.GetTipsContent("GuildBoss_FreeChangeTimes",
            new string[] { tempLeftTimes.ToString(), m_MaxFreeChangeModTimes.ToString() });
        // The tips key is built from the enum name, so each EDanceMode value needs a matching
        // "DanceMode_" entry.
        m_DanceModeText.text = SystemTips.GetTipsContent("DanceMode_" + mode.ToString());
        for (int i = 0; i < m_Difficults.Length; i++) {
            // Shows the first (int)difficulty indicator objects.
            m_Difficults[i].SetActive(i < (int)difficulty);
        }
    }

    private void RefreshRewardInfo() {
        GuildBossStageConf stageConf = GuildBossLogic.Instance.GetBossStageConfByStageId(m_StageId);
        if (stageConf != null) {
            // Builds the male and female reward lists and keeps the one for the main player's sex.
            // If the stage config is missing, the previous list and items are left as they are.
            m_StageRewards = RewardItem.CreateAndFill(stageConf.MaleRewared,
                stageConf.FemaleRewared).GetRewardItems(GamePlayer.MainPlayer.PlayerAttr.AttrData.Sex);
            CheckCreateStageRewardItem(m_RewardContainer);
        }
    }

    private void RefreshRankInfo(List<Damager> rankInfos) {
        // A null rank list is treated as empty, so every pooled rank item is hidden.
        if (rankInfos == null) {
            rankInfos = new List<Damager>();
        }
        CheckCreateRankItem(rankInfos, m_RankContainer);
    }

    private void RefreshReportInfo() {
        List<BossReport> bossReports = GuildBossLogic.Instance.GetReportsByStageId(m_StageId);
        CheckCreateReportItem(bossReports);
    }

    /// <summary>
    /// Adds the reports from a notice without touching the ones already shown. It only takes hidden
    /// pooled items as slots, and instantiates more when there are too few.
    /// </summary>
    private void CheckCreateExtraReportItem(List<BossReport> bossReports) {
        List<GameObject> extraObjs = new List<GameObject>();
        for (int i = 0; i < m_ReportItems.Count; i++) {
            if (!m_ReportItems[i].activeSelf) {
                extraObjs.Add(m_ReportItems[i]);
            }
        }
        // When there are more hidden items than reports, the leading surplus is dropped from the
        // local list. For example, with 5 hidden items and 2 reports, the first 3 stay hidden and
        // the last 2 are reused.
        if (extraObjs.Count > bossReports.Count) {
            extraObjs.RemoveRange(0, extraObjs.Count - bossReports.Count);
            for (int i = 0; i < extraObjs.Count; i++) {
                extraObjs[i].SetActive(true);
            }
        } else {
            int extraObjCount = extraObjs.Count;
            for (int i = 0; i < bossReports.Count; i++) {
                if (i < extraObjCount) {
                    extraObjs[i].SetActive(true);
                } else {
                    GameObject Go = Instantiate(m_ReportItemPreb.gameObject);
                    m_ReportItems.Add(Go);
                    extraObjs.Add(Go);
                }
            }
        }

        // Each item is moved to first sibling in turn, so the last report in the notice ends up on
        // top of the container.
        for (int i = 0; i < bossReports.Count; i++) {
            Transform tempTrans = extraObjs[i].transform;
            tempTrans.SetParent(m_ReportContainer);
            GlobalFunc.InitialTransform(tempTrans);
            tempTrans.SetAsFirstSibling();
            (extraObjs[i].GetComponent<GBossReportItem>()).ShowView(bossReports[i], 442);
        }
    }

    /// <summary>
    /// Rebuilds the whole report list for the stage. Items past the report count are hidden and the
    /// rest are reused or created. Because each one is set as first sibling in order, the list
    /// shows in reverse of bossReports.
    /// </summary>
    private void CheckCreateReportItem(List<BossReport> bossReports) {
        if (m_ReportItems.Count > bossReports.Count) {
            for (int i = bossReports.Count; i < m_ReportItems.Count; i++) {
                m_ReportItems[i].SetActive(false);
            }
        } else {
            int reportItemcount = m_ReportItems.Count;
            for (int i = 0; i < bossReports.Count; i++) {
                if (i < reportItemcount) {
                    m_ReportItems[i].SetActive(true);
                } else {
                    GameObject Go = Instantiate(m_ReportItemPreb.gameObject);
                    m_ReportItems.Add(Go);
                }
            }
        }

        for (int i = 0; i < bossReports.Count; i++) {
            Transform tempTrans = m_ReportItems[i].transform;
            tempTrans.SetParent(m_ReportContainer);
            GlobalFunc.InitialTransform(tempTrans);
            tempTrans.SetAsFirstSibling();
            (m_ReportItems[i].GetComponent<GBossReportItem>()).ShowView(bossReports[i], 442);
        }
    }

    /// <summary>
    /// Uses the same pool pattern for the damage rank. The loop index is passed to InitElem as the
    /// rank position.
    /// </summary>
    private void CheckCreateRankItem(List<Damager> rankInfos, RectTransform elemsParent) {
        if (m_RankItems.Count > rankInfos.Count) {
            for (int i = 0; i < m_RankItems.Count; i++) {
                m_RankItems[i].SetActive(i < rankInfos.Count);
            }
        } else {
            int rankItemcount = m_RankItems.Count;
            for (int i = 0; i < rankInfos.Count; i++) {
                if (i < rankItemcount) {
                    m_RankItems[i].SetActive(true);
                } else {
                    GameObject Go = Instantiate(m_DamageBaseItemPreb);
                    m_RankItems.Add(Go);
                }
            }
        }

        // Expects the active items to be exactly the first rankInfos.Count entries, since each
        // active index reads rankInfos[i].
        for (int i = 0; i < m_RankItems.Count; i++) {
            if (m_RankItems[i].activeSelf) {
                GBossRankBaseItem rankItem = m_RankItems[i].GetComponent<GBossRankBaseItem>();
                rankItem.InitElem(i, rankInfos[i]);
                Transform trans = rankItem.gameObject.transform;
                trans.SetParent(elemsParent);
                GlobalFunc.InitialTransform(trans);
            }
        }
    }

    /// <summary>
    /// Only sizes and parents the reward slots. Their content is filled later by LoadAtlas.
    /// </summary>
    private void CheckCreateStageRewardItem(RectTransform elemsParent) {
        if (m_StageRewardItems.Count > m_StageRewards.Count) {
            for (int i = m_StageRewards.Count; i < m_StageRewardItems.Count; i++) {
                m_StageRewardItems[i].SetActive(false);
            }
        } else {
            int stageRewardItemcount = m_StageRewardItems.Count;
            for (int i = 0; i < m_StageRewards.Count; i++) {
                if (i < stageRewardItemcount) {
                    m_StageRewardItems[i].SetActive(true);
                } else {
                    GameObject Go = Instantiate(m_RewardItemPreb);
                    m_StageRewardItems.Add(Go);
                }
            }
        }

        for (int i = 0; i < m_StageRewardItems.Count; i++) {
            if (m_StageRewardItems[i].activeSelf) {
                CommonItemBrief rewardItem = m_StageRewardItems[i].GetComponent<CommonItemBrief>();
                Transform trans = rewardItem.gameObject.transform;
                trans.SetParent(elemsParent);
                GlobalFunc.InitialTransform(trans);
            }
        }
    }

    /// <summary>
    /// 关闭当前视图
    /// </summary>    
    public void HideView() {
        // Deactivating here also fires OnDisable, which drops the event subscriptions.
        ReleaseAtlas();
        m_RankModelView.RemoveModels();
        this.gameObject.SetActive(false);
    }
    #region UI事件
    public void OnClickCloseBtn() {
        HideView();
    }

    /// <summary>
    /// Fills each reward slot from its matching reward entry. Only the Normal and Resource catalogs
    /// are handled, and a slot with any other catalog is left untouched.
    /// </summary>
    private void LoadAtlas() {
        CommonItemInfo rewardItemInfo;
        for (int i = 0; i < m_StageRewards.Count; i++) {
            CommonItemBrief item = m_StageRewardItems[i].GetComponent<CommonItemBrief>();
            if (m_StageRewards[i].catalog == EItemCatalogues.Normal) {
                GameNormalItem normalItem = (GameNormalItem)m_StageRewards[i];
                rewardItemInfo = new CommonItemInfo() {
                    ItemId = normalItem.ItemId,
                    Count = normalItem.ItemCount,
                    LeftTime = normalItem.ItemDuration
                };
                item.InitItem(rewardItemInfo, false, true);
                item.SetViewVisible(true);
            } else if (m_StageRewards[i].catalog == EItemCatalogues.Resource) {
                GameResourceItem resourceItem = (GameResourceItem)m_StageRewards[i];
                rewardItemInfo = new CommonItemInfo() {
                    ItemId = resourceItem.ItemId,
                    Count = resourceItem.ItemCount,
                    LeftTime = resourceItem.ItemDuration
                };
                item.InitItem(rewardItemInfo, false, true);
                item.SetViewVisible(true);
            }
        }
    }

    /// <summary>
    /// 释放资源
    /// </summary>
    private void ReleaseAtlas() {
        // Hides the slots that LoadAtlas filled, using the same index pairing.
        for (int i = 0; i < m_StageRewards.Count; i++) {
            CommonItemBrief item = m_StageRewardItems[i].GetComponent<CommonItemBrief>();
            item.SetViewVisible(false);
        }
    }

    public void OnClickTipsBtn() {
        m_Parent.ShowSystemIntro(SystemTips.GetIntroContent("GuildBoss_UpgradeTips"));
    }

    public void OnClickRewardBtn() {
        // Starts waiting on the response protocol id before sending. The reply reaches
        // OnHandleGuildBossPlayerOpenStageRewardRsp through the L2U event.
        CommonUI.Instance.NetWaitControl.StartWaiting(ProtoID.CMD_GUILDBOSS_PLAYER_OPEN_STAGE_REWARD_RSP);
        GuildBossPlayerOpenStageRewardReq req = new GuildBossPlayerOpenStageRewardReq();
        req.RoleId = GamePlayer.MainPlayer.PlayerAttr.AttrData.RoleId;
        req.StageId = m_StageId;
        ClientNet.SendMessage(req);
    }

    public void OnClickStartFightBtn() {
        // The total allowance is free, bought and VIP times. For example, 2+1+1 = 4 allows a fight
        // while 3 have been used, and shows the shortage tip once 4 have been used.
        if (GuildBossLogic.Instance.FeeFightTimes + GuildBossLogic.Instance.AlreayBuyFightTimes +
            GuildBossLogic.Instance.VipFairyTimes > GuildBossLogic.Instance.AlreayUseFightTimes) {
            CommonUI.Instance.NetWaitControl.StartWaiting(ProtoID.CMD_GUILDBOSS_PLAYER_FIGHT_RSP);
            GuildBossPlayerFightReq req = new GuildBossPlayerFightReq();
            req.RoleId = GamePlayer.MainPlayer.PlayerAttr.AttrData.RoleId;
            req.StageId = m_StageId;
            ClientNet.SendMessage(req);
        } else {
            CommonUI.Instance.BubbleTips.Push(SystemTips.GetTipsContent("GuildBoss_ChallengeTimesInsufficient"), false);
        }
    }

    public void OnClickChangeBtn() {
        // Uses within the free limit send the request at once. Beyond it, a cost confirmation
        // comes first, whose text joins the cost number to the resource's Res string. If the
        // config or static data is missing, nothing happens.
        if (m_AlreayUseFeeChangeModTimes < m_MaxFreeChangeModTimes) {
            StartToChangeMod();
        } else {
            GuildBossFightPhaseConf bossFightConf = GuildBossLogic.Instance.GetBossFightPhaseConf();
            if (bossFightConf != null) {
                SpecialItemResStaticData tempData = StaticDataVisitor.Instance.GetDataById<SpecialItemResStaticData>(bossFightConf.ChangeModCostMoneyType);
                if (tempData != null) {
                    string changedModTips = SystemTips.GetTipsContent("GuildBoss_CheckChangeMod",
                        new string[] { bossFightConf.ChangeModCostMoneyNum + tempData.Res });
                    CommonUI.Instance.TipsBox.ShowYesNoTipsBox(new TipsBoxContent(changedModTips, string.Empty, null), ChangeModYes, null, false);
                }
            }
        }
    }

    /// <summary>
    /// Checks the balance at confirm time, not at click time, before sending the paid change.
    /// </summary>
    private void ChangeModYes() {
        GuildBossFightPhaseConf bossFightConf = GuildBossLogic.Instance.GetBossFightPhaseConf();
        if (bossFightConf != null) {
            if (ItemBagLogic.Instance.GetResCount(bossFightConf.ChangeModCostMoneyType) < bossFightConf.ChangeModCostMoneyNum) {
                CommonUI.Instance.BubbleTips.Push(SystemTips.GetTipsContent("NotEnoughCurrency"), false);
            } else {
                StartToChangeMod();
            }
        }
    }

    private void StartToChangeMod() {
        CommonUI.Instance.NetWaitControl.StartWaiting(ProtoID.CMD_GUILDBOSS_PLAYER_CHANGE_MOD_RSP);
        GuildBossPlayerChangeModReq req = new GuildBossPlayerChangeModReq();
        req.RoleId = GamePlayer.MainPlayer.PlayerAttr.AttrData.RoleId;
        req.StageId = m_StageId;
        ClientNet.SendMessage(req);
    }

    /// <summary>
    /// Upgrading always asks for confirmation. The balance check and the request happen in
    /// UpgradeYes.
    /// </summary>
    public void OnClickUpgradeBtn() {
        GuildBossFightPhaseConf bossFightConf = GuildBossLogic.Instance.GetBossFightPhaseConf();
        if (bossFightConf != null) {
            SpecialItemResStaticData tempData = StaticDataVisitor.Instance.GetDataById<SpecialItemResStaticData>(bossFightConf.UpGradeCostMoneyType);
            if (tempData != null) {
                string upgradeTips = SystemTips.GetTipsContent("GuildBoss_CheckUpgrade",
                    new string[] { bossFightConf.UpGradeCostMoneyNum + tempData.Res });
                CommonUI.Instance.TipsBox.ShowYesNoTipsBox(new TipsBoxContent(upgradeTips, string.Empty, null), UpgradeYes, null, false);
            }
        }
    }

    private void UpgradeYes() {
        GuildBossFightPhaseConf bossFightConf = GuildBossLogic.Instance.GetBossFightPhaseConf();
        if (bossFightConf != null) {
            if (ItemBagLogic.Instance.GetResCount(bossFightConf.UpGradeCostMoneyType) < bossFightConf.UpGradeCostMoneyNum) {
                CommonUI.Instance.BubbleTips.Push(SystemTips.GetTipsContent("NotEnoughCurrency"), false);
            } else {
                CommonUI.Instance.NetWaitControl.StartWaiting(ProtoID.CMD_GUILDBOSS_PLAYER_UP_GRADE_RSP);
                // Unlike the other requests, this one carries no StageId.
                GuildBossPlayerUpGradeReq req = new GuildBossPlayerUpGradeReq();
                req.RoleId = GamePlayer.MainPlayer.PlayerAttr.AttrData.RoleId;
                ClientNet.SendMessage(req);
            }
        }
    }

    /// <summary>
    /// Reacts only to a toggle turning on, and shows its panel while hiding the other two. Turn-off
    /// events are ignored, so the visible panel stays until another toggle turns on.
    /// </summary>
    public void OnToggleChange(Toggle toggle) {
        if (toggle.isOn) {
            m_RewardInfo.SetActive(toggle == m_RewardToggle);
            m_RankInfo.SetActive(toggle == m_RankToggle);
            m_ReportInfo.SetActive(toggle == m_ReportToggle);
        }
    }
    #endregion

    #region 事件回调
    private void OnHandleGuildBossPlayerOpenStageRewardRsp(GuildBossPlayerOpenStageRewardRsp rsp) {
        // The last argument is true when the stage's remaining blood percent is zero or less.
        BossChallengeRewardView.ShowView(m_BossName, rsp, m_TotalDamageValue, m_Parent.GetLeftBloodPerByStageId(m_StageId) <= 0);
    }

    private void OnHandleGuildBossPlayerUpGradeRsp() {
        // An upgrade succeeds once per stage, so the button stays disabled until ShowView
        // re-evaluates it.
        m_UpgradeBtn.interactable = false;
    }

    private void OnHandleGuildBossPlayerChangeModRsp(GuildBossPlayerChangeModRsp rsp) {
        // Counts every change, paid or free, locally. RefreshDanceMod clamps the free count that
        // is displayed at zero.
        m_AlreayUseFeeChangeModTimes++;
        RefreshDanceMod(rsp.mode, rsp.difficulty);
    }

    private void OnHandleGuildBossReportNtf(GuildBossReportNtf ntf) {
        // Ignores notices for other stages and notices without a report list. Matching reports are
        // appended, not rebuilt.
        if (ntf.StageIndex == m_StageId && ntf.report != null) {
            CheckCreateExtraReportItem(ntf.report);
        }
    }
    #endregion
}

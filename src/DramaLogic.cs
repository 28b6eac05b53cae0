using System.Collections.Generic;
using Protocols;
using StaticData;
using UnityEngine;

/// <summary>
/// Story campaign state: stamina (thew) and its purchases from the login reply and notices, camp
/// reward states, and lookups over the drama tables.
/// </summary>
public class DramaLogic : LogicModule
{
    private static DramaLogic s_Instance = null;
    public static DramaLogic Instance
    {
        get
        {
            if (s_Instance == null)
            {
                s_Instance = new DramaLogic();
            }
            return s_Instance;
        }
    }

    /// <summary>
    /// Seconds left of the rush countdown; GameMain counts it down each frame while positive.
    /// </summary>
    public float m_RushCountdownS = 0f;

    /// <summary>
    /// A stage the story window opens once shown; 0 = none.
    /// </summary>
    public int m_ShowStageId = 0;
    public int m_CurStageId = 0;

    public int m_Thew = 0;
    public int m_MaxThew = 0;
    /// <summary>
    /// Stamina before the last change, shown until the change's tween ends.
    /// </summary>
    public int m_UsedThew = 0;
    public int m_ThewBuyTimes = 0;
    public int MaxBuyThewTimes { get; private set; }
    /// <summary>
    /// Countdown to the next stamina point: m_ThewCountDownS seconds from m_SiceLastTime
    /// (realtimeSinceStartup); m_DueTime is what is left.
    /// </summary>
    public float m_DueTime = 0f;
    public float m_ThewCountDownS = 0f;
    public float m_SiceLastTime = 0f;

    /// <summary>
    /// Animation names of the dialogue lines, loaded by the story window.
    /// </summary>
    public List<string> m_DialogueAniList = new List<string>();

    private List<DramaEntry> m_DramaEntryList = new List<DramaEntry>();
    private readonly Dictionary<int, CampData> m_CampDic = new Dictionary<int, CampData>();

    public void InitDramaStaticData()
    {
        m_DramaEntryList = new List<DramaEntry>(StaticDataVisitor.Instance.GetDataEnumerator<DramaEntry>());
        m_DialogueAniList.Clear();
        foreach (DramaDialoguesConf conf in StaticDataVisitor.Instance.GetDataEnumerator<DramaDialoguesConf>())
        {
            if (!string.IsNullOrEmpty(conf.AnimationName) && !m_DialogueAniList.Contains(conf.AnimationName))
            {
                m_DialogueAniList.Add(conf.AnimationName);
            }
        }
    }

    public override void RegistLogicMsg()
    {
        AttachLogicMsgProcesser((ushort)ProtoID.CMD_PLAYER_STAGE_INFO_RSP, OnPlayerStageInfoRsp);
        AttachLogicMsgProcesser((ushort)ProtoID.CMD_CAMP_UPDATE_NTF, OnCampUpdateNtf);
        AttachLogicMsgProcesser((ushort)ProtoID.CMD_DRAMA_THEW_NTF, OnThewNtf);
        AttachLogicMsgProcesser((ushort)ProtoID.CMD_DRAMA_BUY_THEW_RSP, OnBuyThewRsp);
        AttachLogicMsgProcesser((ushort)ProtoID.CMD_DRAMA_THEW_COUNTDOWN_RESET_NTF, OnThewCountDownResetNtf);
    }

    public DramaStageEntry GetStageEntryByStageId(int stageId)
    {
        return StaticDataVisitor.Instance.GetDataById<DramaStageEntry>(stageId);
    }

    public DramaCampEntry GetDramaCampEntryByCampId(int campId)
    {
        return StaticDataVisitor.Instance.GetDataById<DramaCampEntry>(campId);
    }

    public List<DramaEntry> GetDramaEntrys()
    {
        return m_DramaEntryList;
    }

    public List<int> GetCampListByDramaId(int dramaId)
    {
        List<int> campList = new List<int>();
        foreach (DramaCampEntry entry in StaticDataVisitor.Instance.GetDataEnumerator<DramaCampEntry>())
        {
            if (entry.DramaId == dramaId)
            {
                campList.Add(entry.Id);
            }
        }
        return campList;
    }

    public List<DramaStageEntry> GetStageListByCampId(int campId)
    {
        List<DramaStageEntry> stageList = new List<DramaStageEntry>();
        foreach (DramaStageEntry entry in StaticDataVisitor.Instance.GetDataEnumerator<DramaStageEntry>())
        {
            if (entry.CampId == campId)
            {
                stageList.Add(entry);
            }
        }
        return stageList;
    }

    public CampData GetCampStatusByCampId(int campId)
    {
        CampData campData;
        m_CampDic.TryGetValue(campId, out campData);
        return campData;
    }

    /// <summary>
    /// The price row of the times-th purchase (rows keyed by purchase number).
    /// </summary>
    public DramaBuyThewTimesEntry GetBuyThewTimesEntry(int times)
    {
        return StaticDataVisitor.Instance.GetDataById<DramaBuyThewTimesEntry>(times);
    }

    public List<DramaDialoguesConf> GetDialogueByStageId(int stageId)
    {
        List<DramaDialoguesConf> dialogueList = new List<DramaDialoguesConf>();
        foreach (DramaDialoguesConf conf in StaticDataVisitor.Instance.GetDataEnumerator<DramaDialoguesConf>())
        {
            if (conf.StageId == stageId)
            {
                dialogueList.Add(conf);
            }
        }
        return dialogueList;
    }

    /// <summary>
    /// The data hold no stage clothes, so the player appears as dressed.
    /// </summary>
    public PlayerAttrData GetPlayerClothDataByStageId(int stageId, ESex sex)
    {
        return GamePlayer.MainPlayer.PlayerAttr.AttrData;
    }

    public DramaBossConf GetDramaBossConfByBossId(int bossId)
    {
        return StaticDataVisitor.Instance.GetDataById<DramaBossConf>(bossId);
    }

    public void EnterStageReq(int stageId)
    {
        ClientNet.SendMessage(new DramaEnterStageReq { stageId = stageId });
    }

    private void OnPlayerStageInfoRsp(Protocol netMsg)
    {
        PlayerStageInfoRsp rsp = netMsg.GetBody() as PlayerStageInfoRsp;
        m_Thew = rsp.thew;
        m_UsedThew = rsp.thew;
        m_MaxThew = rsp.maxThew;
        m_ThewBuyTimes = rsp.thewBuyTimes;
        MaxBuyThewTimes = rsp.maxBuyThewTimes;
        SetThewCountDown(rsp.thewCountDownS);
        m_CampDic.Clear();
        foreach (CampData campData in rsp.camps)
        {
            m_CampDic[campData.CampId] = campData;
        }
    }

    private void OnCampUpdateNtf(Protocol netMsg)
    {
        CampData campData = (netMsg.GetBody() as CampUpdateNtf).Data;
        m_CampDic[campData.CampId] = campData;
    }

    private void OnThewNtf(Protocol netMsg)
    {
        m_UsedThew = m_Thew;
        m_Thew = (netMsg.GetBody() as DramaThewNtf).thew;
    }

    private void OnBuyThewRsp(Protocol netMsg)
    {
        m_ThewBuyTimes = (netMsg.GetBody() as DramaBuyThewRsp).thewBuyTimes;
    }

    private void OnThewCountDownResetNtf(Protocol netMsg)
    {
        SetThewCountDown((netMsg.GetBody() as DramaThewCountDownResetNtf).countDownS);
    }

    private void SetThewCountDown(int seconds)
    {
        m_ThewCountDownS = seconds;
        m_SiceLastTime = Time.realtimeSinceStartup;
    }
}

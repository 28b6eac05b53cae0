/*
 * Keeps the client's copy of the player's achievement progress and worn medals, updated from
 * server messages bound in RegistLogicMsg. The full list response fills the state only once, until
 * ClearLogicData resets it. After that, update and completion notifications move items between
 * three in-progress lists, one per catalog, and the completed list, then broadcast UI events.
 * Static achievement and medal tables are rebuilt from StaticDataVisitor on every property read.
 * Medal ids come from a medal notification, which replaces the dictionary, or from a '|' separated
 * string that is cut to eight ids.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Protocols;
using StaticData;
using UnityEngine;

/// <summary>
/// 成就
/// </summary>
public class AchievementLogic : LogicModule
{
    /// <summary>
    /// Upper bound on how many ids GetHeadMedalIDs returns.
    /// </summary>
    public const int m_WearMedalNumber = 8;
    private static AchievementLogic m_Instance = null;
    public static AchievementLogic Instance
    {
        get
        {
            // Created lazily on first access.
            return m_Instance ?? (m_Instance = new AchievementLogic());
        }
    }

    public int CurPoints { get; set; }
    public int TotalPoints { get; set; }
    /// <summary>
    /// Set once the first full list response has been applied; later list responses are ignored
    /// until ClearLogicData clears it.
    /// </summary>
    private bool m_bInit = false;

    private List<AchievementItem> m_CompleteAchieves = new List<AchievementItem>();
    /// <summary>
    /// Slot index is the catalog value minus one, so a catalog value of 2 lands in slot 1;
    /// completed items are not kept here but in m_CompleteAchieves.
    /// </summary>
    private List<AchievementItem>[] m_AchievementsArray = new List<AchievementItem>[3];
    public Dictionary<int, StaticData.MedalConf> allMedals = new Dictionary<int, StaticData.MedalConf>();
    public List<AchievementItem>[] AchievementsArray { get { return m_AchievementsArray; } }
    public List<AchievementItem> CompleteAchieves { get { return m_CompleteAchieves; } }

    public Dictionary<int, StaticData.AchievementEntry> AchievementStaticDic
    {
        get
        {
            // A fresh dictionary is built on every read by walking the whole static table, so
            // callers that read it twice per call enumerate the table twice.
            Dictionary<int, StaticData.AchievementEntry> result = new Dictionary<int, StaticData.AchievementEntry>();
            IEnumerable enumerator = StaticDataVisitor.Instance.GetDataEnumerator<StaticData.AchievementEntry>();
            IEnumerator itr = enumerator.GetEnumerator();
            while (itr.MoveNext())
            {
                AchievementEntry entry = itr.Current as AchievementEntry;
                if (entry != null)
                {
                    // On a duplicate id the first entry wins and the later one is only logged.
                    if (!result.ContainsKey(entry.Id))
                    {
                        result.Add(entry.Id, entry);
                    }
                    else
                    {
                        GlobalFunc.LogError("Two AchievementEntry has same id !");
                    }
                }
            }
            return result;
        }
    }
    public Dictionary<int, StaticData.MedalConf> MedalStatic
    {
        get
        {
            // Rebuilt on every read in the same way as AchievementStaticDic, keeping the first
            // entry for a repeated id.
            Dictionary<int, StaticData.MedalConf> result = new Dictionary<int, StaticData.MedalConf>();
            IEnumerable enumerator = StaticDataVisitor.Instance.GetDataEnumerator<StaticData.MedalConf>();
            IEnumerator itr = enumerator.GetEnumerator();
            while (itr.MoveNext())
            {
                MedalConf entry = itr.Current as MedalConf;
                if (entry != null)
                {
                    if (!result.ContainsKey(entry.Id))
                    {
                        result.Add(entry.Id, entry);
                    }
                    else
                    {
                        GlobalFunc.LogError("Two AchievementEntry has same id !");
                    }
                }
            }
            return result;
        }
    }

    public AchievementLogic()
    {
        // Fills every slot up front so the handlers can index the array without null checks.
        for (int i = 0; i < m_AchievementsArray.Length; i++)
        {
            m_AchievementsArray[i] = new List<AchievementItem>();
        }
    }

    public override void RegistLogicMsg()
    {
        AttachLogicMsgProcesser((ushort)ProtoID.CMD_ACHIEVEMENT_LIST_RSP, OnHandleAchievementListRsp);
        AttachLogicMsgProcesser((ushort)ProtoID.CMD_ACHIEVEMENT_COMPLETED_NTF, OnHandleAchievementCompletedNtf);
        AttachLogicMsgProcesser((ushort)ProtoID.CMD_ACHIEVEMENT_UPDATE_NTF, OnHandleAchievementUpdateNtf);
        AttachLogicMsgProcesser((ushort)ProtoID.CMD_OTHER_PLAYER_ACHIEVEMENT_LIST_RSP, OnHandleOtherAchievementListRsp);
        AttachLogicMsgProcesser((ushort)ProtoID.CMD_PLAYER_MEDAL_NTF, OnHandlePlayerMedalNtf);
        AttachLogicMsgProcesser((ushort)ProtoID.CMD_PLAYER_UPDATE_MEDAL_RSP, OnHandlePlayerUpdateMedalRsp);
    }

    public override void ClearLogicData()
    {
        // Clearing the flag lets the next list response repopulate everything; CurPoints and
        // TotalPoints keep their last values.
        m_bInit = false;
        for (int i = 0; i < m_AchievementsArray.Length; i++)
        {
            m_AchievementsArray[i].Clear();
        }
        m_CompleteAchieves.Clear();

        allMedals.Clear();
    }

    public StaticData.MedalConf GetMedalConfById(int id)
    {
        // Each lookup that finds the id builds MedalStatic twice, once for the check and once for
        // the read.
        if (MedalStatic.ContainsKey(id))
        {
            return MedalStatic[id];
        }

        return null;
    }

    public AchievementCatalog GetAchievementCatalogById(int id)
    {
        if (AchievementStaticDic.ContainsKey(id))
        {
            return (AchievementCatalog)AchievementStaticDic[id].Catalog;
        }

        // Unknown ids fall back to Person rather than None.
        return AchievementCatalog.Person;
    }

    /// <summary>
    /// In-progress items are merged first and completed items after, so an id present in both keeps
    /// its in-progress entry and the clash is logged.
    /// </summary>
    public Dictionary<int, AchievementItem> GetTotalList()
    {
        Dictionary<int, AchievementItem> result = new Dictionary<int, AchievementItem>();
        for (int i = 0; i < m_AchievementsArray.Length; i++)
        {
            for (int j = 0; j < m_AchievementsArray[i].Count; j ++)
            {
                if (result.ContainsKey(m_AchievementsArray[i][j].Id))
                {
                    GlobalFunc.LogError("exsit same key: " + m_AchievementsArray[i][j].Id);
                    continue;
                }

                result.Add(m_AchievementsArray[i][j].Id, m_AchievementsArray[i][j]);
            }
        }

        for (int i = 0; i < m_CompleteAchieves.Count; i++)
        {
            if (result.ContainsKey(m_CompleteAchieves[i].Id))
            {
                GlobalFunc.LogError("exsit same key: " + m_CompleteAchieves[i].Id);
                continue;
            }

            result.Add(m_CompleteAchieves[i].Id, m_CompleteAchieves[i]);
        }

        return result;
    }

    public bool IsCompleted(int achievementId)
    {
        // Linear scan of the completed list; true only when an item with this id is already there.
        return IndexOf(CompleteAchieves, achievementId) >= 0;
    }

    private int IndexOf(List<AchievementItem> list, int id)
    {
        for (int i = 0; i < list.Count; i++)
        {
            if (list[i].Id == id)
            {
                return i;
            }
        }
        return -1;
    }

    private void OnHandleAchievementListRsp(Protocol protocol)
    {
        // A response that arrives after initialisation is dropped entirely, points included.
        AchievementListRsp rsp = protocol.GetBody() as AchievementListRsp;
        if (rsp != null && !m_bInit)
        {
            CurPoints = rsp.progress.CurrentPoint;
            TotalPoints = rsp.progress.TotalPoint;

            List<AchievementItem> list = rsp.achieve_list;
            for (int i = 0; i < list.Count; i++)
            {
                // A completed item is taken from achieve_list only when completed_achieves lacks
                // it, because that whole list is appended after the loop. For example, if id 7
                // appears in both, only the copy from completed_achieves is kept.
                if (list[i].flag == EAchievementFlag.Completed)
                {
                    List<AchievementItem> completeList = rsp.completed_achieves;
                    if (IndexOf(completeList, list[i].Id) < 0)
                    {
                        m_CompleteAchieves.Add(list[i]);
                    }
                }
                else
                {
                    // Items whose catalog falls outside the None..Max range are dropped.
                    var achievementCatalog = GetAchievementCatalogById(list[i].Id);
                    if (achievementCatalog > AchievementCatalog.None && achievementCatalog < AchievementCatalog.Max)
                    {
                        // A repeated id in the same catalog replaces the earlier entry instead of
                        // adding a second one.
                        int index = IndexOf(m_AchievementsArray[(int)achievementCatalog - 1], list[i].Id);
                        if (index < 0)
                        {
                            m_AchievementsArray[(int)achievementCatalog - 1].Add(list[i]);
                        }else
                        {
                            m_AchievementsArray[(int)achievementCatalog - 1][index] = list[i];
                        }
                    }
                }
            }
            m_CompleteAchieves.AddRange(rsp.completed_achieves);

            m_bInit = true;
        }
    }

    private void OnHandleAchievementCompletedNtf(Protocol protocol)
    {
        AchievementCompletedNtf ntf = protocol.GetBody() as AchievementCompletedNtf;
        if (ntf != null)
        {
            // Points are updated even when the completed item is not found in any in-progress
            // list.
            CurPoints = ntf.progress.CurrentPoint;
            TotalPoints = ntf.progress.TotalPoint;

            var achievementCatalog = GetAchievementCatalogById(ntf.item.Id);
            if (achievementCatalog > AchievementCatalog.None && achievementCatalog < AchievementCatalog.Max)
            {
                // Only the list for the item's catalog is searched; if the id is absent, nothing
                // moves and no event or tip fires.
                List<AchievementItem> list = m_AchievementsArray[(int)achievementCatalog - 1];
                for (int i = 0; i < list.Count; i++)
                {
                    if (list[i].Id == ntf.item.Id)
                    {
                        // The entry is swapped for the server copy, that copy is recorded as
                        // completed, and then it is removed. The break is required because the
                        // list was just changed.
                        list[i] = ntf.item;
                        m_CompleteAchieves.Add(list[i]);
                        list.RemoveAt(i);

                        EventManager.BroadcastL2UEvent("L2U_AchievementCompletedNtf", MessengerMode.DONT_REQUIRE_LISTENER);
                        CommonUI.Instance.AchievementTips.Push(ntf.item);
                        break;
                    }
                }
            }
        }
    }

    private void OnHandleAchievementUpdateNtf(Protocol protocol)
    {
        AchievementUpdateNtf ntf = protocol.GetBody() as AchievementUpdateNtf;
        if (ntf != null)
        {
            // Works as an upsert: the matching entry in the catalog list is replaced, or the item
            // is appended when none matches.
            var achievementCatalog = GetAchievementCatalogById(ntf.item.Id);
            if (achievementCatalog > AchievementCatalog.None && achievementCatalog < AchievementCatalog.Max)
            {
                List<AchievementItem> list = m_AchievementsArray[(int)achievementCatalog - 1];
                bool bSame = false;
                for (int i = 0; i < list.Count; i++)
                {
                    if (list[i].Id == ntf.item.Id)
                    {
                        list[i] = ntf.item;
                        bSame = true;
                        break;
                    }
                }

                if (!bSame)
                {
                    list.Add(ntf.item);
                }
                
                // Broadcast for both the replace case and the append case, but not for items
                // outside the catalog range.
                EventManager.BroadcastL2UEvent("L2U_AchievementUpdateNtf", MessengerMode.DONT_REQUIRE_LISTENER);
            }
        }
    }

    private void OnHandleOtherAchievementListRsp(Protocol protocol)
    {
        OtherPlayerAchievementListRsp rsp = protocol.GetBody() as OtherPlayerAchievementListRsp;
        // Another player's completed list is copied and handed to the UI; this player's own state
        // is left untouched.
        List<AchievementItem> result = new List<AchievementItem>();
        if (rsp != null)
        {
            result.AddRange(rsp.completed_achieves);
            EventManager.BroadcastL2UEvent("L2U_AchievementOtherPlayerAchievementListRsp", result, MessengerMode.DONT_REQUIRE_LISTENER);
        }
    }
    
    private void OnHandlePlayerMedalNtf(Protocol protocol)
    {
        PlayerMedalNtf msg = protocol.GetBody() as PlayerMedalNtf;
        if (msg != null && msg._medal_dict != null)
        {
            // Each notification replaces the whole medal set rather than merging into it.
            allMedals.Clear();
            int medalId;
            
            // Keys are copied first and used only to reach the values; the values are the medal
            // ids.
            var allKeys = new List<int>(msg._medal_dict.Keys);
            for (int i = 0; i < allKeys.Count; i++)
            {
                medalId = msg._medal_dict[allKeys[i]];
                // An id with no static config is still stored, with a null value; GetMedalsByType
                // filters these out for specific types.
                MedalConf medalConf = GetMedalConfById(medalId);
                // A medal id held under several keys is stored once.
                if (!allMedals.ContainsKey(medalId))
                {
                    allMedals.Add(medalId, medalConf);
                }
            }
        }
    }

    private void OnHandlePlayerUpdateMedalRsp(Protocol protocol)
    {
        PlayerUpdateMedalRsp msg = protocol.GetBody() as PlayerUpdateMedalRsp;
        if (msg != null)
        {
            // Only error_code 0 counts as success; any other value shows the failure tip.
            if (msg.error_code == 0)
            {
                CommonUI.Instance.BubbleTips.Push(SystemTips.GetTipsContent("Medal_SettingSuccess"), true);
            }
            else
            {
            	CommonUI.Instance.BubbleTips.Push(SystemTips.GetTipsContent("Medal_SettingFail"), true);
            }
        }
    }
    
    public List<int> GetHeadMedalIDs()
    {
        List<int> list = new List<int>();

        // With no main player yet, an empty list is returned.
        if (GamePlayer.MainPlayer == null)
            return list;

        return GetHeadMedalIDs(GamePlayer.MainPlayer.PlayerAttr.AttrData.Medal);
    }

    public List<int> GetHeadMedalIDs(string medal)
    {
        List<int> list = new List<int>();
        if (string.IsNullOrEmpty(medal))
            return list;

        // Parses ids from the '|' separated string, skipping parts that fail to parse and parts
        // equal to zero. For example, "3|0|x|9" yields [3, 9]. Parsing stops once eight ids are
        // collected.
        var idsArray = medal.Split('|');
        int id;
        for (int i = 0; i < idsArray.Length; i++)
        {
            if (int.TryParse(idsArray[i], out id) && id != 0)
            {
                list.Add(id);
                if (list.Count == AchievementLogic.m_WearMedalNumber)
                {
                    break;
                }
            }
        }
        return list;
    }
    /// <summary>
    /// 获得所有该类型的勋章
    /// </summary>
    public List<MedalConf> GetMedalsByType(int type)
    {
        // Type 5 returns every stored value, null configs included, without filtering.
        if (type == 5)
        {
            return new List<MedalConf>(allMedals.Values);
        }
        List<MedalConf> tmpList = new List<MedalConf>();
        var allkeys = new List<int>(allMedals.Keys);
        for (int i = 0; i < allkeys.Count; i++)
        {
            // For other types, null configs are skipped and only configs whose Type matches the
            // argument are kept.
            if (allMedals[allkeys[i]] != null && allMedals[allkeys[i]].Type == type)
            {
                tmpList.Add(allMedals[allkeys[i]]);
            }
        }
        return tmpList;
    }
}

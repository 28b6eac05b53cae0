/*
 * Keeps the local player's active buffs in a dictionary keyed by buff Id, reached through a lazily
 * created single instance. RegistLogicMsg binds four server notices to handlers. A full snapshot
 * replaces the whole set, add and update notices write entries by Id, and a remove notice deletes
 * Ids. After changing the set, each handler broadcasts L2U_PlayerBuffNtf so the UI can redraw.
 * GetSortedBuffs gives the UI the buffs that can be drawn, ordered by the Index in each buff's
 * static data.
 */
using System;
using System.Collections.Generic;
using Protocols;
using UnityEngine;

public class BuffLogic : LogicModule {
    /// <summary>
    /// Created on the first read of Instance and kept for the rest of the run; ClearLogicData
    /// empties its buffs but keeps the instance.
    /// </summary>
    private static BuffLogic s_BuffLogic = null;
    private Dictionary<int, BuffData> m_DictBuffs = new Dictionary<int, BuffData>();

    public static BuffLogic Instance {
        get {
            if (s_BuffLogic == null) {
                s_BuffLogic = new BuffLogic();
            }
            return s_BuffLogic;
        }
    }

    public Dictionary<int, BuffData> DictBuffs {
        get { return m_DictBuffs; }
        // A null assignment becomes an empty dictionary, so readers of DictBuffs such as
        // GetSortedBuffs can enumerate it without a null check.
        set {
            m_DictBuffs = value;
            if (m_DictBuffs == null) {
                m_DictBuffs = new Dictionary<int, BuffData>();
            }
        }
    }

    public List<BuffData> GetSortedBuffs() {
        List<BuffData> listBuffs = new List<BuffData>();
        // Drops buffs whose static data is missing or has no Path or Icon. Besides hiding buffs
        // with nothing to draw, this means SortBuffData only ever sees Ids that resolve to static
        // data.
        foreach (var data in DictBuffs) {
            StaticData.BuffStaticData buffData =
                StaticData.StaticDataVisitor.Instance.GetDataById<StaticData.BuffStaticData>(data.Value.Id);
            if (buffData == null || string.IsNullOrEmpty(buffData.Path) || string.IsNullOrEmpty(buffData.Icon)) {
                continue;
            }
            listBuffs.Add(data.Value);
        }
        // List.Sort is not stable, so buffs with equal Index can come out in any order.
        listBuffs.Sort((buff1, buff2) => SortBuffData(buff1, buff2));
        return listBuffs;
    }

    /// <summary>
    /// Until this runs, no buff notice reaches the handlers below.
    /// </summary>
    public override void RegistLogicMsg() {
        AttachLogicMsgProcesser((ushort)ProtoID.CMD_BUFF_PLAYER_BUFF_NTF, HandleBuffNtf);
        AttachLogicMsgProcesser((ushort)ProtoID.CMD_BUFF_PLAYER_ADD_BUFF_NTF, HandleAddBuffNtf);
        AttachLogicMsgProcesser((ushort)ProtoID.CMD_BUFF_PLAYER_REMOVE_BUFF_NTF, HandleRemoveBuffNtf);
        AttachLogicMsgProcesser((ushort)ProtoID.CMD_BUFF_PLAYER_UPDATE_BUFF_NTF, HandleUpdateBuffNtf);
    }

    public override void ClearLogicData() {
        if (m_DictBuffs != null) {
            m_DictBuffs.Clear();
        }
    }

    // 按照index升序排列
    private int SortBuffData(BuffData buff1, BuffData buff2) {
        // Both buffs' static data is looked up again on every comparison. For Index 3 against
        // Index 5 it returns -1, so the Index 3 buff is placed first.
        StaticData.BuffStaticData data1 = StaticData.StaticDataVisitor.Instance.GetDataById<StaticData.BuffStaticData>(buff1.Id);
        StaticData.BuffStaticData data2 = StaticData.StaticDataVisitor.Instance.GetDataById<StaticData.BuffStaticData>(buff2.Id);

        if (data1.Index > data2.Index) {
            return 1;
        }else if (data1.Index == data2.Index) {
            return 0;
        }
        return -1;
    }

    /// <summary>
    /// Full snapshot: replaces the whole dictionary rather than merging, so buffs absent from the
    /// notice disappear. It is assigned through the DictBuffs setter, so a null one becomes empty.
    /// </summary>
    private void HandleBuffNtf(Protocol protocol) {
        PlayerBuffNtf body = protocol.GetBody() as PlayerBuffNtf;
        if (body != null) {
            DictBuffs = body.m_dictBuffs;

            EventManager.BroadcastL2UEvent("L2U_PlayerBuffNtf", MessengerMode.DONT_REQUIRE_LISTENER);
        }
    }

    /// <summary>
    /// Adds or overwrites by Id, so a duplicate Id in the list keeps the last entry. The dictionary
    /// is created here should it be null.
    /// </summary>
    private void HandleAddBuffNtf(Protocol protocol) {
        PlayerAddBuffNtf body = protocol.GetBody() as PlayerAddBuffNtf;
        if (body != null) {
            for (int i = 0; i < body.m_listBuffs.Count; i++) {
                var buff = body.m_listBuffs[i];
                if (m_DictBuffs == null) {
                    m_DictBuffs = new Dictionary<int, BuffData>();
                }
                if (m_DictBuffs.ContainsKey(buff.Id)) {
                    m_DictBuffs[buff.Id] = buff;
                }else {
                    m_DictBuffs.Add(buff.Id, buff);
                }
            }

            EventManager.BroadcastL2UEvent("L2U_PlayerBuffNtf", MessengerMode.DONT_REQUIRE_LISTENER);
        }
    }

    private void HandleRemoveBuffNtf(Protocol protocol) {
        PlayerRemoveBuffNtf body = protocol.GetBody() as PlayerRemoveBuffNtf;
        if (body != null) {
            for (int i = 0; i < body.m_listBuffIds.Count; i++) {
                // Dictionary.Remove returns false for an Id that is not present, so removing an
                // unknown buff changes nothing, and the event is still broadcast.
                m_DictBuffs.Remove(body.m_listBuffIds[i]);
            }

            EventManager.BroadcastL2UEvent("L2U_PlayerBuffNtf", MessengerMode.DONT_REQUIRE_LISTENER);
        }
    }

    private void HandleUpdateBuffNtf(Protocol protocol) {
        PlayerUpdateBuffNtf body = protocol.GetBody() as PlayerUpdateBuffNtf;
        // Only a buff that is already held gets replaced. An update for an unknown Id is ignored
        // and, unlike the other handlers, raises no event.
        if (body != null && m_DictBuffs != null && body.buff != null && m_DictBuffs.ContainsKey(body.buff.Id)) {
            m_DictBuffs[body.buff.Id] = body.buff;

            EventManager.BroadcastL2UEvent("L2U_PlayerBuffNtf", MessengerMode.DONT_REQUIRE_LISTENER);
        }
    }    
}

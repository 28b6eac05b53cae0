/*
 * Groups the per-feature server settings into one message, with one settings object under each of
 * tags 1 to 11. The client reads only the objects it needs. An object the server leaves out stays
 * null, so readers must check for null before use. The nested messages in ActivitySetting,
 * LoverDateSetting and IndianaSetting, follow the same rule one level down.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace Protocols
{
    /// <summary>
    /// Server settings sent at role login (RoleLoginNtf), kept in ServerSetting. The setting classes
    /// below hold the fields that their readers use.
    /// </summary>
    [ProtoContract]
    public class SystemSettingNtf : ProtoBody
    {
        [ProtoMember(1)]
        public ItemSetting itemSetting;
        [ProtoMember(2)]
        public ChatSetting chatSetting;
        [ProtoMember(3)]
        public CoupleSetting coupleSetting;
        [ProtoMember(4)]
        public SceneSetting sceneSetting;
        [ProtoMember(5)]
        public WishSetting wishSetting;
        [ProtoMember(6)]
        public VipItemSetting vipItemSetting;
        [ProtoMember(7)]
        public SwitchSetting switchSetting;
        [ProtoMember(8)]
        public DramaSetting dramaSetting;
        [ProtoMember(9)]
        public ActivitySetting activitySetting;
        [ProtoMember(10)]
        public MiscSetting miscSetting;
        [ProtoMember(11)]
        public LoadingADSetting loadingAD;
    }

    /// <summary>
    /// A class with no members decodes as an empty object, and data the sender puts under tags it
    /// does not know is skipped.
    /// </summary>
    [ProtoContract]
    public class ItemSetting
    {
    }

    [ProtoContract]
    public class ChatSetting
    {
    }

    [ProtoContract]
    public class CoupleSetting
    {
    }

    /// <summary>
    /// Indexing danceModeMap with a mode the server did not send throws KeyNotFoundException, so
    /// read it with TryGetValue.
    /// </summary>
    [ProtoContract]
    public class SceneSetting
    {
        // Whether each dance mode is open.
        [ProtoMember(1)]
        public Dictionary<EDanceMode, bool> danceModeMap = new Dictionary<EDanceMode, bool>();
    }

    [ProtoContract]
    public class WishSetting
    {
    }

    [ProtoContract]
    public class VipItemSetting
    {
    }

    [ProtoContract]
    public class SwitchSetting
    {
        /// <summary>
        /// A single flag; like any bool it reads false when the wire leaves it out.
        /// </summary>
        [ProtoMember(1)]
        public bool playerSetting;
    }

    [ProtoContract]
    public class DramaSetting
    {
    }

    [ProtoContract]
    public class ActivitySetting
    {
        [ProtoMember(1)]
        public LoverDateSetting loverDate;
        [ProtoMember(2)]
        public IndianaSetting indiana;
    }

    [ProtoContract]
    public class LoverDateSetting
    {
        /// <summary>
        /// Both counts read 0 when the wire leaves them out.
        /// </summary>
        [ProtoMember(1)]
        public int greetingTimes;
        [ProtoMember(2)]
        public int activityOpenLevel;
    }

    [ProtoContract]
    public class IndianaSetting
    {
    }

    [ProtoContract]
    public class MiscSetting
    {
        /// <summary>Milliseconds.</summary>
        [ProtoMember(1)]
        public int HeartbeatTimeout;
    }

    [ProtoContract]
    public class LoadingADSetting
    {
    }
}

using System.Collections.Generic;
using ProtoBuf;

namespace Protocols
{
    /// <summary>
    /// The seven-day target's goal states by goal (SevenDayTargetConf) id; the claim rows wait for it.
    /// </summary>
    [ProtoContract]
    public class PlayerActivitySevenDayTargetStateNtf : ProtoBody
    {
        [ProtoMember(1)]
        public Dictionary<int, ACTIVITY_TARGET_STATUS_TYPE> targets = new Dictionary<int, ACTIVITY_TARGET_STATUS_TYPE>();
    }
}

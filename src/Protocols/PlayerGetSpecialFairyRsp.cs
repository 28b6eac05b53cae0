using System.Collections.Generic;
using ProtoBuf;

namespace Protocols
{
    /// <summary>
    /// The fairies' uses left this week, and the player's active fairies, each with the server's
    /// value for it.
    /// </summary>
    [ProtoContract]
    public class PlayerGetSpecialFairyRsp : ProtoBody
    {
        [ProtoMember(1)]
        public int left_chest_crit_times;
        [ProtoMember(2)]
        public int left_add_discount_times;
        [ProtoMember(3)]
        public Dictionary<EVipSpecialFairy, int> fairies = new Dictionary<EVipSpecialFairy, int>();
    }
}

using ProtoBuf;

namespace Protocols
{
    [ProtoContract]
    public class PlayerGetSpecialFairyRsp : ProtoBody
    {
        [ProtoMember(1)]
        public int left_chest_crit_times;
        [ProtoMember(2)]
        public int left_add_discount_times;
    }
}

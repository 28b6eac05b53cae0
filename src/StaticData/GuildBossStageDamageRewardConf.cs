/*
 * Damage reward config row holding just an Id under tag 1.
 */
using ProtoBuf;

namespace StaticData
{
    [ProtoContract]
    public class GuildBossStageDamageRewardConf
    {
        [ProtoMember(1)]
        public readonly int Id;
    }
}

/*
 * Select phase config row with two guild resource costs: one for choosing the boss, one for
 * choosing the mode.
 */
using ProtoBuf;

namespace StaticData
{
    [ProtoContract]
    public class GuildBossSelectPhaseConf
    {
        [ProtoMember(1)]
        public readonly int Id;
        [ProtoMember(2)]
        public readonly int SelectBossCostGuildResNum;
        [ProtoMember(3)]
        public readonly int SelectModCostGuildResNum;
    }
}

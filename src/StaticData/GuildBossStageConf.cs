/*
 * Stage config row: an int Blood plus one reward string for each sex, MaleRewared and
 * FemaleRewared.
 */
using ProtoBuf;

namespace StaticData
{
    [ProtoContract]
    public class GuildBossStageConf
    {
        [ProtoMember(1)]
        public readonly int Id;
        [ProtoMember(2)]
        public readonly int Blood;
        [ProtoMember(3)]
        public readonly string MaleRewared;
        [ProtoMember(4)]
        public readonly string FemaleRewared;
    }
}

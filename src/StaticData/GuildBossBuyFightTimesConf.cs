/*
 * Config row holding only an Id, read under protobuf tag 1.
 */
using ProtoBuf;

namespace StaticData
{
    [ProtoContract]
    public class GuildBossBuyFightTimesConf
    {
        [ProtoMember(1)]
        public readonly int Id;
    }
}

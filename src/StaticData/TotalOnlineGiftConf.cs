/*
 * ProtoBuf milestone row; the tag-1 Id is its key in StaticDataStorage.
 */
using ProtoBuf;

namespace StaticData
{
    [ProtoContract]
    public class TotalOnlineGiftConf
    {
        [ProtoMember(1)]
        public readonly int Id;
        [ProtoMember(2)]
        public readonly int TotalOnlineTime;
    }
}

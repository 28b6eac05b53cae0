/*
 * Friendship level config row holding just an Id under tag 1.
 */
using ProtoBuf;

namespace StaticData
{
    [ProtoContract]
    public class DramaFriendShipLevelEntry
    {
        [ProtoMember(1)]
        public readonly int Id;
    }
}

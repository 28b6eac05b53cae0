using ProtoBuf;

namespace Protocols
{
    /// <summary>
    /// A draw entry's current turn (from 1) and its state.
    /// </summary>
    [ProtoContract]
    public class IndianaItem
    {
        [ProtoMember(1)]
        public int entryId;
        [ProtoMember(2)]
        public int turn;
        [ProtoMember(3)]
        public EIndianaState state;
    }
}

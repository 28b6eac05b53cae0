using ProtoBuf;

namespace Protocols
{
    /// <summary>
    /// A chat line sent to a channel, or to one player by id and name.
    /// </summary>
    [ProtoContract]
    public class PlayerChatReq : ProtoBody
    {
        [ProtoMember(1)]
        public EChatChannel Channel;
        [ProtoMember(2)]
        public bool IsVoice;
        [ProtoMember(3)]
        public ulong ReceiverId;
        [ProtoMember(4)]
        public string Text;
        [ProtoMember(5)]
        public string ReceiverName;
        [ProtoMember(6)]
        public int ColorIndex;
    }
}

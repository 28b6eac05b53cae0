using ProtoBuf;

namespace Protocols
{
    /// <summary>
    /// Asks for the guild battle's member list.
    /// </summary>
    [ProtoContract]
    public class DanceGroupWarParticipateMemberListReq : ProtoBody
    {
        [ProtoMember(1)]
        public int opCode;
    }
}

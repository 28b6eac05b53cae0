using ProtoBuf;

namespace Protocols
{
    /// <summary>
    /// Asks for the guild battle's main view (the battle phase); answered by DanceGroupWarOpenMainUIRsp.
    /// </summary>
    [ProtoContract]
    public class DanceGroupWarOpenMainUIReq : ProtoBody
    {
        [ProtoMember(1)]
        public int opCode;
    }
}

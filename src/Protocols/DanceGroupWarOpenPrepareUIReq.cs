using ProtoBuf;

namespace Protocols
{
    /// <summary>
    /// Asks for the guild battle's prepare view; answered by DanceGroupWarPrepareUIStateNtf.
    /// </summary>
    [ProtoContract]
    public class DanceGroupWarOpenPrepareUIReq : ProtoBody
    {
        [ProtoMember(1)]
        public int opCode;
    }
}

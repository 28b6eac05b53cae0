using ProtoBuf;

namespace Protocols
{
    /// <summary>
    /// Asks for the guild battle's enroll view.
    /// </summary>
    [ProtoContract]
    public class DanceGroupWarOpenEnrollUIReq : ProtoBody
    {
        [ProtoMember(1)]
        public int opCode;
    }
}

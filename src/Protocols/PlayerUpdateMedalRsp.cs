using ProtoBuf;

namespace Protocols
{
    /// <summary>
    /// Result of setting the worn medals; 0 is success.
    /// </summary>
    [ProtoContract]
    public class PlayerUpdateMedalRsp : ProtoBody
    {
        [ProtoMember(1)]
        public int error_code;
    }
}

using ProtoBuf;

namespace Protocols
{
    /// <summary>
    /// Opens the guild battle's enroll view.
    /// </summary>
    [ProtoContract]
    public class DanceGroupWarOpenEnrollUIRsp : ProtoBody
    {
    }
}

using ProtoBuf;

namespace Protocols
{
    /// <summary>
    /// The reply to GetNewbieTeachReq, awaited by the settings window; its fields are read outside it.
    /// </summary>
    [ProtoContract]
    public class GetNewbieTeachRsp : ProtoBody
    {
    }
}

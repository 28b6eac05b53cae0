using ProtoBuf;

namespace Protocols
{
    /// <summary>
    /// Buys stamina; answered by DramaBuyThewRsp, then DramaThewNtf.
    /// </summary>
    [ProtoContract]
    public class DramaBuyThewReq : ProtoBody
    {
    }
}

using ProtoBuf;

namespace Protocols
{
    /// <summary>
    /// Answer to SynthesizeJewelReq; the made gems come with the bag update.
    /// </summary>
    [ProtoContract]
    public class SynthesizeJewelRsp : ProtoBody
    {
    }
}

using ProtoBuf;

namespace Protocols
{
    /// <summary>
    /// One chest of the discount gift package; nothing reads its fields yet.
    /// </summary>
    [ProtoContract]
    public class DiscountGiftPackageTarget
    {
    }
}

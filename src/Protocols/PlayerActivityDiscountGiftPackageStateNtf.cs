using System.Collections.Generic;
using ProtoBuf;

namespace Protocols
{
    /// <summary>
    /// The chests of the discount gift package, one row each.
    /// </summary>
    [ProtoContract]
    public class PlayerActivityDiscountGiftPackageStateNtf : ProtoBody
    {
        [ProtoMember(1)]
        public List<DiscountGiftPackageTarget> targets = new List<DiscountGiftPackageTarget>();
    }
}

using System.Collections.Generic;
using ProtoBuf;

namespace Protocols
{
    /// <summary>
    /// Gem synthesis: JewelConf.Id to the quantity to make.
    /// </summary>
    [ProtoContract]
    public class SynthesizeJewelReq : ProtoBody
    {
        [ProtoMember(1)]
        public Dictionary<int, int> id_dict = new Dictionary<int, int>();
    }
}

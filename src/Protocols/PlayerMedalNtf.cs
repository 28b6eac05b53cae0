using System.Collections.Generic;
using ProtoBuf;

namespace Protocols
{
    /// <summary>
    /// The medals the player owns; each value is a medal id.
    /// </summary>
    [ProtoContract]
    public class PlayerMedalNtf : ProtoBody
    {
        [ProtoMember(1)]
        public Dictionary<int, int> _medal_dict = new Dictionary<int, int>();
    }
}

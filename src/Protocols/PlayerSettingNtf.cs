using System.Collections.Generic;
using ProtoBuf;

namespace Protocols
{
    /// <summary>
    /// The player's settings as the server keeps them: the switches (EPlayerSettingType byte to
    /// nonzero for on) and the music offset in ms.
    /// </summary>
    [ProtoContract]
    public class PlayerSettingNtf : ProtoBody
    {
        [ProtoMember(1)]
        public Dictionary<byte, byte> settings = new Dictionary<byte, byte>();
        [ProtoMember(2)]
        public int offsetValue;
    }
}

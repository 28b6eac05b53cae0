using System;
using ProtoBuf;

namespace Protocols
{
    /// <summary>
    /// The player's scout state: the scouts made so far and the end of the countdown.
    /// </summary>
    [ProtoContract]
    public class ScoutInfo
    {
        [ProtoMember(1)]
        public int ScoutCount;
        [ProtoMember(2)]
        public DateTime EndTime;
    }
}

/*
 * Describes one buff by ID, with a timeout whose extreme values have special meanings.
 */
using System;
using ProtoBuf;

namespace Protocols
{
    [ProtoContract]
    public class BuffData
    {
        [ProtoMember(1)]
        public int Id;
        // DateTime.MinValue: no timeout; DateTime.MaxValue: permanent.
        [ProtoMember(2)]
        public DateTime Timeout;
    }
}

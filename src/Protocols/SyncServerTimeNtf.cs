/*
 * Notice carrying the server's current time as a DateTime.
 */
using System;
using ProtoBuf;

namespace Protocols
{
    [ProtoContract]
    public class SyncServerTimeNtf : ProtoBody
    {
        [ProtoMember(1)]
        public DateTime serverTime;
    }
}

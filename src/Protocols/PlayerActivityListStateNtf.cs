using System;
using System.Collections.Generic;
using ProtoBuf;

namespace Protocols
{
    /// <summary>
    /// The activities the player sees, and the start of the star dance.
    /// </summary>
    [ProtoContract]
    public class PlayerActivityListStateNtf : ProtoBody
    {
        [ProtoMember(1)]
        public List<PlayerActivityStatus> activityList = new List<PlayerActivityStatus>();
        [ProtoMember(2)]
        public DateTime starDanceBeginTime;
    }
}

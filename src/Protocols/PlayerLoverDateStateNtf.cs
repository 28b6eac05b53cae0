using System;
using ClientDataModel;
using ProtoBuf;

namespace Protocols
{
    /// <summary>
    /// The player's date: its state, the lover (absent: none), the chosen suit (0: none), the
    /// greetings left today, and when the event and its shop end.
    /// </summary>
    [ProtoContract]
    public class PlayerLoverDateStateNtf : ProtoBody
    {
        [ProtoMember(1)]
        public ELoveDateStatus status;
        [ProtoMember(2)]
        public LoverInfo lover;
        [ProtoMember(3)]
        public int selfSuitId;
        [ProtoMember(4)]
        public int leftGreetingTimes;
        [ProtoMember(5)]
        public DateTime activityEndTime;
        [ProtoMember(6)]
        public DateTime exchangeEndTime;
    }
}

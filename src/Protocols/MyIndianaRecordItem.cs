using System;
using System.Collections.Generic;
using ProtoBuf;

namespace Protocols
{
    /// <summary>
    /// A past turn the player joined: its date and turn, the prize ("id,count,leftTime") and the
    /// player's codes (value 1: the winning code).
    /// </summary>
    [ProtoContract]
    public class MyIndianaRecordItem
    {
        [ProtoMember(1)]
        public DateTime dtPhase;
        [ProtoMember(2)]
        public int turn;
        [ProtoMember(3)]
        public string item;
        [ProtoMember(4)]
        public List<KeyValuePair<string, int>> records = new List<KeyValuePair<string, int>>();
    }
}

using System.Collections.Generic;
using ProtoBuf;

namespace Protocols
{
    /// <summary>
    /// The player's past turns and the winner announcements.
    /// </summary>
    [ProtoContract]
    public class PlayerMyIndianaRecordRsp : ProtoBody
    {
        [ProtoMember(1)]
        public int errorId;
        [ProtoMember(2)]
        public List<MyIndianaRecordItem> records = new List<MyIndianaRecordItem>();
        [ProtoMember(3)]
        public List<IndianaAnnouncementItem> announcements = new List<IndianaAnnouncementItem>();
    }
}

using ProtoBuf;

namespace Protocols
{
    /// <summary>
    /// One activity of the activity list: its id, its state and the announcement sprite's name.
    /// </summary>
    [ProtoContract]
    public class PlayerActivityStatus
    {
        [ProtoMember(1)]
        public int activityId;
        [ProtoMember(2)]
        public ACTIVITY_STATUS_TYPE activityStatus;
        [ProtoMember(3)]
        public string BigIcon;
    }
}

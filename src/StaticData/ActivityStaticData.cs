using System;
using ProtoBuf;

namespace StaticData
{
    /// <summary>
    /// An activity: its kind, its tab group in the activity centre, its text and times (as shown).
    /// WeeklyActivity is "begin,end" weekdays (1-7), or empty.
    /// </summary>
    [ProtoContract]
    public class ActivityStaticData
    {
        [ProtoMember(1)]
        public readonly int Id;
        [ProtoMember(2)]
        public readonly ACTIVITY_TYPE ActivityType;
        [ProtoMember(3)]
        public readonly ActivityGroupType Group;
        [ProtoMember(4)]
        public readonly string Description;
        [ProtoMember(5)]
        public readonly string BeginTime;
        [ProtoMember(6)]
        public readonly string EndTime;
        [ProtoMember(7)]
        public readonly string WeeklyActivity;

        public DateTime GetBeginTime()
        {
            return DateTime.Parse(BeginTime);
        }

        public DateTime GetEndTime()
        {
            return DateTime.Parse(EndTime);
        }

        public bool CheckActivate(DateTime time)
        {
            return time >= GetBeginTime() && time < GetEndTime();
        }
    }
}

using ProtoBuf;

namespace StaticData
{
    /// <summary>
    /// A page of the outfit recommendation: items per sex ("itemId,count,leftTime|..."), the
    /// activity each sex's "Go" opens, and the background sprite.
    /// </summary>
    [ProtoContract]
    public class MallRecommendConf
    {
        [ProtoMember(1)]
        public readonly int Id;
        [ProtoMember(2)]
        public readonly string BeginTime;
        [ProtoMember(3)]
        public readonly string EndTime;
        [ProtoMember(4)]
        public readonly string FemaleItemList;
        [ProtoMember(5)]
        public readonly string MaleItemList;
        [ProtoMember(6)]
        public readonly int FemaleItemListActivityId;
        [ProtoMember(7)]
        public readonly int MaleItemListActivityId;
        [ProtoMember(8)]
        public readonly string BackgroundName;
        [ProtoMember(9)]
        public readonly string BackgroundPath;
    }
}

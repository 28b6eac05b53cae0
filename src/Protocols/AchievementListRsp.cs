using System.Collections.Generic;
using ProtoBuf;

namespace Protocols
{
    /// <summary>
    /// Answer to AchievementListReq: points, achievements in progress and completed ones.
    /// </summary>
    [ProtoContract]
    public class AchievementListRsp : ProtoBody
    {
        [ProtoMember(1)]
        public AchievementProgress progress = new AchievementProgress();
        [ProtoMember(2)]
        public List<AchievementItem> achieve_list = new List<AchievementItem>();
        [ProtoMember(3)]
        public List<AchievementItem> completed_achieves = new List<AchievementItem>();
    }
}

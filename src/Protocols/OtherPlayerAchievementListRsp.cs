/*
 * Returns a list of achievement items. protobuf-net appends into the preset list, so it is empty
 * rather than null when no entries arrive.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace Protocols
{
    /// <summary>
    /// Another player's completed achievements.
    /// </summary>
    [ProtoContract]
    public class OtherPlayerAchievementListRsp : ProtoBody
    {
        [ProtoMember(1)]
        public List<AchievementItem> completed_achieves = new List<AchievementItem>();
    }
}

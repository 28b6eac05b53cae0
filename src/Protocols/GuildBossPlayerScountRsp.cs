/*
 * Returns the scout result to the client as one ScoutInfo.
 */
using ProtoBuf;

namespace Protocols
{
    /// <summary>
    /// Answer to GuildBossPlayerScountReq.
    /// </summary>
    [ProtoContract]
    public class GuildBossPlayerScountRsp : ProtoBody
    {
        /// <summary>
        /// Starts as an empty ScoutInfo, so a newly built reply's Info is not null.
        /// </summary>
        [ProtoMember(1)]
        public ScoutInfo Info = new ScoutInfo();
    }
}

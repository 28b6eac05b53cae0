using System.Collections.Generic;
using ProtoBuf;

namespace Protocols
{
    /// <summary>
    /// Answer to PlayerStageInfoReq (sent at login): stamina, purchases and camp states.
    /// </summary>
    [ProtoContract]
    public class PlayerStageInfoRsp : ProtoBody
    {
        [ProtoMember(1)]
        public int thew;
        [ProtoMember(2)]
        public int maxThew;
        [ProtoMember(3)]
        public int thewBuyTimes;
        [ProtoMember(4)]
        public int maxBuyThewTimes;
        [ProtoMember(5)]
        public int thewCountDownS;
        [ProtoMember(6)]
        public List<CampData> camps = new List<CampData>();
    }
}

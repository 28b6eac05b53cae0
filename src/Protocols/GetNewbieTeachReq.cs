/*
 * Requests newbie teaching data for one dance mode.
 */
using ProtoBuf;

namespace Protocols
{
    [ProtoContract]
    public class GetNewbieTeachReq : ProtoBody
    {
        [ProtoMember(1)]
        public EDanceMode mode;
    }
}

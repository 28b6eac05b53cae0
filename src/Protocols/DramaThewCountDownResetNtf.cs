using ProtoBuf;

namespace Protocols
{
    /// <summary>
    /// Seconds until the next stamina point, counted from now.
    /// </summary>
    [ProtoContract]
    public class DramaThewCountDownResetNtf : ProtoBody
    {
        [ProtoMember(1)]
        public int countDownS;
    }
}

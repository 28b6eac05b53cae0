using ProtoBuf;

namespace Protocols
{
    /// <summary>
    /// A greeting of the date was made: the greetings left today.
    /// </summary>
    [ProtoContract]
    public class PlayerLoveGreetingRsp : ProtoBody
    {
        [ProtoMember(1)]
        public int leftGreetingTimes;
    }
}

using ProtoBuf;

namespace Protocols
{
    /// <summary>
    /// The server's answer to PlayerSettingReq: the switch and the value it now keeps.
    /// </summary>
    [ProtoContract]
    public class PlayerSettingRsp : ProtoBody
    {
        [ProtoMember(1)]
        public EPlayerSettingType settingType;
        [ProtoMember(2)]
        public byte value;
    }
}

using ProtoBuf;

namespace Protocols
{
    /// <summary>
    /// Asks the server to turn one of the player's switches on (value nonzero) or off.
    /// </summary>
    [ProtoContract]
    public class PlayerSettingReq : ProtoBody
    {
        [ProtoMember(1)]
        public EPlayerSettingType settingType;
        [ProtoMember(2)]
        public byte value;
    }
}

using ProtoBuf;

namespace Protocols
{
    /// <summary>
    /// Login request: account and password from UI_Login on the Internal platform; platform
    /// logins (GameMain.PrepareLogin) send puid and the comma-joined token instead.
    /// </summary>
    [ProtoContract]
    public class UserLoginReq : ProtoBody
    {
        [ProtoMember(1)]
        public ushort platformType;
        [ProtoMember(2)]
        public string os;
        [ProtoMember(3)]
        public string account;
        [ProtoMember(4)]
        public string password;
        [ProtoMember(5)]
        public string puid;
        [ProtoMember(6)]
        public string token;
        [ProtoMember(7)]
        public string ChannelName;
        [ProtoMember(8)]
        public string PhoneModelName;
    }
}

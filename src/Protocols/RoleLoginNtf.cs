using System.Collections.Generic;
using ProtoBuf;
using Protocols.Error;

namespace Protocols
{
    /// <summary>
    /// The role's data at login. infos holds one entry per EPlayerInfoType (null when not sent);
    /// on the wire (and in the stand-in server's script) each is a typed member.
    /// </summary>
    [ProtoContract]
    public class RoleLoginNtf : ProtoBody
    {
        [ProtoMember(1)]
        public ErrorID errorCode;
        [ProtoMember(2)]
        public ulong roleId;

        public Dictionary<EPlayerInfoType, ProtoBody> infos = new Dictionary<EPlayerInfoType, ProtoBody>
        {
            { EPlayerInfoType.SystemSetting, null },
            { EPlayerInfoType.Attr, null },
            { EPlayerInfoType.Buff, null },
        };

        [ProtoMember(3)]
        public SystemSettingNtf systemSetting
        {
            get { return infos[EPlayerInfoType.SystemSetting] as SystemSettingNtf; }
            set { infos[EPlayerInfoType.SystemSetting] = value; }
        }

        [ProtoMember(4)]
        public PlayerAttrClientNtf attr
        {
            get { return infos[EPlayerInfoType.Attr] as PlayerAttrClientNtf; }
            set { infos[EPlayerInfoType.Attr] = value; }
        }

        [ProtoMember(5)]
        public PlayerBuffNtf buff
        {
            get { return infos[EPlayerInfoType.Buff] as PlayerBuffNtf; }
            set { infos[EPlayerInfoType.Buff] = value; }
        }
    }
}

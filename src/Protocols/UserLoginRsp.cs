/*
 * Login reply carrying the error code, role, server time, zone, picture host and the default
 * clothing for each sex.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;
using Protocols.Error;
using StaticData;

namespace Protocols
{
    /// <summary>
    /// Answer to UserLoginReq. A roleID of 0 means the account has no role yet.
    /// </summary>
    [ProtoContract]
    public class UserLoginRsp : ProtoBody
    {
        [ProtoMember(1)]
        public ErrorID errorCode;
        [ProtoMember(2)]
        public ulong roleID;
        [ProtoMember(3)]
        public DateTime serverTime;
        [ProtoMember(4)]
        public int zoneID;
        [ProtoMember(5)]
        public string pictureServerHostUrl;
        /// <summary>
        /// Maps each item slot type to an int, separately for male and female roles; both maps
        /// start empty, so a slot the server skips has no key.
        /// </summary>
        [ProtoMember(6)]
        public Dictionary<EItemType, int> dictMaleDefaultCloth = new Dictionary<EItemType, int>();
        [ProtoMember(7)]
        public Dictionary<EItemType, int> dictFemaleDefaultCloth = new Dictionary<EItemType, int>();
    }
}

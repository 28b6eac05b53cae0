/*
 * Asks to change player attributes, given as string key-value pairs in one dictionary.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace Protocols
{
    [ProtoContract]
    public class PlayerChangeAttrReq : ProtoBody
    {
        [ProtoMember(1)]
        public Dictionary<string, string> dictAttrs = new Dictionary<string, string>();
    }
}

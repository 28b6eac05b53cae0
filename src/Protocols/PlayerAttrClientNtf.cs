using System.Collections.Generic;
using ProtoBuf;

namespace Protocols
{
    /// <summary>
    /// Player attributes by name. On the wire each value is text; Decode puts them into AttrsDict,
    /// whose readers (DictionaryTool) convert them.
    /// </summary>
    [ProtoContract]
    public class PlayerAttrClientNtf : ProtoBody
    {
        [ProtoMember(1)]
        public Dictionary<string, string> attrs = new Dictionary<string, string>();

        public Dictionary<string, object> AttrsDict = new Dictionary<string, object>();

        public void Decode()
        {
            foreach (KeyValuePair<string, string> attr in attrs)
            {
                AttrsDict[attr.Key] = attr.Value;
            }
        }
    }
}

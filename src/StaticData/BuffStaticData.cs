/*
 * Buff config row whose '|'-joined Desc is split once by OnInit and then read by index through
 * GetDesc.
 */
using ProtoBuf;

namespace StaticData
{
    [ProtoContract]
    public class BuffStaticData
    {
        [ProtoMember(1)]
        public readonly int Id;
        [ProtoMember(2)]
        public readonly int Index;
        [ProtoMember(3)]
        public readonly string Path;
        [ProtoMember(4)]
        public readonly string Icon;
        [ProtoMember(5)]
        public readonly string Name;
        [ProtoMember(6)]
        public readonly string Script;
        [ProtoMember(7)]
        public readonly string Param1;
        // The descriptions, separated by '|'.
        [ProtoMember(8)]
        public readonly string Desc;

        private string[] m_Descs;

        public void OnInit()
        {
            // OnInit must run before GetDesc. A null Desc becomes one empty entry, and "a|b" gives
            // "b" at index 1.
            m_Descs = (Desc ?? string.Empty).Split('|');
        }

        public string GetDesc(int index)
        {
            // An index outside the split array throws IndexOutOfRangeException.
            return m_Descs[index];
        }
    }
}

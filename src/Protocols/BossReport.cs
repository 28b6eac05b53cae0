/*
 * Carries one report entry as a protobuf contract: entry type, timestamp, role and music names,
 * difficulty, stage index and damage value. Tag numbers fix each field's position on the wire.
 */
using System;
using ProtoBuf;

namespace Protocols
{
    /// <summary>
    /// One line of a stage's battle report.
    /// </summary>
    [ProtoContract]
    public class BossReport
    {
        [ProtoMember(1)]
        public ReportType type;
        [ProtoMember(2)]
        public DateTime dt;
        [ProtoMember(3)]
        public string RoleName;
        [ProtoMember(4)]
        public string MusicName;
        [ProtoMember(5)]
        public EDifficulty Difficult;
        [ProtoMember(6)]
        public int StageIndex;
        [ProtoMember(7)]
        public int DamageVaule;
    }
}

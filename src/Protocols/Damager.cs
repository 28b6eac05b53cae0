/*
 * Records one player's damage line for a stage: role ID, sex, ScountLevel, fight count, damage
 * value and a float DamageRate.
 */
using ProtoBuf;

namespace Protocols
{
    /// <summary>
    /// One player's damage to a stage.
    /// </summary>
    [ProtoContract]
    public class Damager
    {
        [ProtoMember(1)]
        public ulong RoleId;
        [ProtoMember(2)]
        public ESex sex;
        [ProtoMember(3)]
        public int ScountLevel;
        [ProtoMember(4)]
        public int FightTimes;
        [ProtoMember(5)]
        public int DamageValue;
        [ProtoMember(6)]
        public float DamageRate;
    }
}

/// <summary>
/// Kinds of announcement: normal, emergency, or a hurry-up for the wait room.
/// </summary>
public enum EAnnounceType
{
    Normal,
    Emergency,
    WaitRoomHasten,
}

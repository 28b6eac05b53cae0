namespace Protocols
{
    public enum EChatChannel
    {
        ColorfulLoudSpeaker,
    }
}

/*
 * Lists two chat channels; DanceGroup is the zero default value.
 */
namespace Protocols
{
    public enum EChatChannel
    {
        DanceGroup,
        ColorfulLoudSpeaker,
    }
}

/*
 * Lists an activity target's states, from unopened through completed to claimed.
 */
namespace Protocols
{
    public enum ACTIVITY_TARGET_STATUS_TYPE
    {
        UNOPENED,
        NOTCOMPLETED,
        COMPLETED,
        CLAIMED,
    }
}

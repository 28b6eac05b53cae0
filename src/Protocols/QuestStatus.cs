/*
 * Quest states in declared order; the numeric values start at zero.
 */
namespace Protocols
{
    public enum QuestStatus
    {
        QUEST_STATUS_ACCEPT,
        QUEST_STATUS_COMPLETE,
        QUEST_STATUS_COMMIT,
    }
}

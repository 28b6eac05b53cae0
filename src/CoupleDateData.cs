using Protocols;

namespace ClientDataModel
{
    /// <summary>
    /// The player's state in the date event (invited or not) and the lover of the last invitation.
    /// </summary>
    public class CoupleDateData
    {
        public EDateStatus Status;
        public LoverInfo Inviter;
    }
}

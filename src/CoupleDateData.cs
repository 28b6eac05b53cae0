using Protocols;

namespace ClientDataModel
{
    /// <summary>
    /// The player's state in the date event (invited or not).
    /// </summary>
    public class CoupleDateData
    {
        public EDateStatus Status;
    }
}

using System;
using Protocols;

namespace ClientDataModel
{
    /// <summary>
    /// The player's date: its state, the lover (null: none), the chosen suit (0: none), the
    /// greetings left today and when the event and its shop end.
    /// </summary>
    public class LoveDateData
    {
        public ELoveDateStatus status;
        public LoverInfo lover;
        public int selfSuitId;
        public int nLeftGreetingTimes;
        public DateTime dtActivityEndCountdown;
        public DateTime dtActivityUIEndCountldown;

        public void SetState(PlayerLoverDateStateNtf ntf)
        {
            status = ntf.status;
            lover = ntf.lover;
            selfSuitId = ntf.selfSuitId;
            nLeftGreetingTimes = ntf.leftGreetingTimes;
            dtActivityEndCountdown = ntf.activityEndTime;
            dtActivityUIEndCountldown = ntf.exchangeEndTime;
        }
    }
}

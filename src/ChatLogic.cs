using Protocols;

/// <summary>
/// Chat requests, and the server's announcements for the banner.
/// </summary>
public class ChatLogic : LogicModule
{
    private static ChatLogic s_Instance = null;
    public static ChatLogic Instance
    {
        get
        {
            if (s_Instance == null)
            {
                s_Instance = new ChatLogic();
            }
            return s_Instance;
        }
    }

    public override void RegistLogicMsg()
    {
        AttachLogicMsgProcesser((ushort)ProtoID.CMD_CHAT_ANNOUNCE_NTF, OnHandleAnnounceNtf);
    }

    // An announcement joins the banner's queue of its kind.
    void OnHandleAnnounceNtf(Protocol protocol)
    {
        AnnounceNtf ntf = (AnnounceNtf)protocol.GetBody();
        CommonUI.Instance.AnnounceTips.Push(ntf.type, ntf.text);
    }

    public void SendPlayerChatReq(EChatChannel channel, bool isVoice, ulong receiverId, string text, string receiverName, int colorIndex)
    {
        ClientNet.SendMessage(new PlayerChatReq
        {
            Channel = channel,
            IsVoice = isVoice,
            ReceiverId = receiverId,
            Text = text,
            ReceiverName = receiverName,
            ColorIndex = colorIndex
        });
    }

    // Channel names are texts by key "Chat_Channel_" + channel.
    public static string GetChannelName(EChatChannel channel)
    {
        return SystemTips.GetTipsContent("Chat_Channel_" + channel);
    }
}

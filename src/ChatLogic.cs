using Protocols;

/// <summary>
/// Chat requests.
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

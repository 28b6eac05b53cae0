using Protocols;

/// <summary>
/// Chat: channel names are texts by key "Chat_Channel_" + channel.
/// </summary>
public class ChatLogic : LogicModule
{
    public static string GetChannelName(EChatChannel channel)
    {
        return SystemTips.GetTipsContent("Chat_Channel_" + channel);
    }
}

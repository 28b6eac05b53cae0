/*
 * One message-box entry: icon and message type, check and ignore callbacks, read flag, text and
 * receipt time.
 */
using System;

public class MsgBoxItemModel
{
    public EMsgBoxItemIconType IconType { get; set; }
    public EMsgBoxItemMsgType MsgType { get; set; }
    public Action OnCheckAction { get; set; }
    public Action OnIgnoreAction { get; set; }
    public bool BeRead { get; set; }
    public string MsgText { get; set; }
    public DateTime ReceivedTime { get; set; }
}

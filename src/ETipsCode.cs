/// <summary>
/// Tip keys named in code; a code's text is the tip whose key is the code's name.
/// </summary>
public enum ETipsCode
{
    Drama_Tips,
    Drama_ThewTips,
    LuckTreasure_TimeToStart,
    LuckTreasure_TimeToEnd,
    LuckTreasure_TurnTxt,
    LuckTreasure_TurnEmptyTxt,
    LuckTreasure_RecordMsg,
    SecretZone_NeedBuyItem,
}

/// <summary>
/// Tab of the draw window; the value is an IndianaItemEntry's Type.
/// </summary>
public enum EIndianaType
{
    OneIndiana = 1,
    TenIndiana,
}

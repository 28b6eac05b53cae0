/// <summary>
/// A client effect of a buff (BuffTool).
/// </summary>
public class BuffBase
{
}

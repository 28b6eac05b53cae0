/// <summary>
/// A buff shown as an effect, named by the buff row's Param1.
/// </summary>
public class BuffAddEffect : BuffBase
{
    public string EffectName;
}

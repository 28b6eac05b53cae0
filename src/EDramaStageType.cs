/// <summary>
/// What the last dialogue line of a stage leads to.
/// </summary>
public enum EDramaStageType
{
    Quest,
    Dance,
}

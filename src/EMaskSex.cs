/// <summary>
/// The sex a player plays as in a couple scene, when it differs from the role's own.
/// </summary>
public enum EMaskSex
{
    None,
    Male,
    Female,
}

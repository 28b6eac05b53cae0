/// <summary>
/// Render layers of the player's parts; each value is the engine layer number the parts get.
/// </summary>
public enum EGameLayer
{
    Player_SceneBody = 8,
    Player_UIBody = 9,
    Player_Effect = 10,
}

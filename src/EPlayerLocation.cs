public enum EPlayerLocation
{
    None,
    WORLD,
    Lobby,
    Scene,
    GBSCENE,
    DANCEWAITROOM,
    DANCESCENE,
    WEDDINGSCENE,
}

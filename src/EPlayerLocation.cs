public enum EPlayerLocation
{
    None,
    WORLD,
    // The world is the lobby and the scene: VipEntry opens the VIP panel there, and the star dance is entered from it.
    Lobby = WORLD,
    Scene = WORLD,
    GBSCENE,
    DANCEWAITROOM,
    DANCESCENE,
    WEDDINGSCENE,
}

public enum EPlayerLocation
{
    None,
    WORLD,
    // The world is the lobby: VipEntry opens the VIP panel there.
    Lobby = WORLD,
    Scene,
    GBSCENE,
    DANCEWAITROOM,
    DANCESCENE,
    WEDDINGSCENE,
}

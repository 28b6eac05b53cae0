// TEMP: stands in for issue 4's AtlasLoader until main has it; delete then.
using UnityEngine;

public class AtlasLoader
{
    public bool AssetReady = true;

    public static AtlasLoader LoadAtlas(string name)
    {
        return new AtlasLoader();
    }

    public Sprite GetSprite(string name)
    {
        return null;
    }
}

// TEMP until issue 4's AtlasLoader lands on main.
using UnityEngine;

public class AtlasLoader
{
    public string AtlasName;
    public bool AssetReady { get { return true; } }
    public static AtlasLoader LoadAtlas(string name) { return new AtlasLoader { AtlasName = name }; }
    public Sprite GetSprite(string name) { return Resources.Load<Sprite>(name); }
    public void ReleaseAtlas() { }
}

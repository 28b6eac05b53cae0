// Stands in for the Unity engine: SpriteRenderer, a renderer drawing one sprite.
namespace UnityEngine
{
    public sealed class SpriteRenderer : Renderer
    {
        public Sprite sprite { get; set; }
    }
}

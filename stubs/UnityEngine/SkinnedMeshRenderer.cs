// Stands in for the Unity engine: SkinnedMeshRenderer (the bones it is bound to).
namespace UnityEngine
{
    public sealed class SkinnedMeshRenderer : Renderer
    {
        public Transform[] bones { get; set; } = new Transform[0];
    }
}

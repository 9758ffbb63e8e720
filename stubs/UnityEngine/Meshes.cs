// Stand-in for the Unity engine's meshes and 3D text: a Mesh is a blank asset, a MeshFilter holds the mesh its
// object shows, a TextMesh the text its object shows (nothing is drawn).
namespace UnityEngine
{
    public class Mesh : Object { }

    public sealed class MeshFilter : Component
    {
        public Mesh mesh { get; set; }
        public Mesh sharedMesh { get => mesh; set => mesh = value; }
    }

    public sealed class TextMesh : Component
    {
        public string text { get; set; } = "";
        public Color color { get; set; } = Color.white;
    }
}

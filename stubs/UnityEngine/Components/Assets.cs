// Stand-in for UnityEngine: the asset types kept by reference (Sprite, Mesh, RuntimeAnimatorController).
namespace UnityEngine
{
    public class Sprite : Object
    {
    }

    public sealed class Mesh : Object
    {
    }

    public class RuntimeAnimatorController : Object
    {
    }
}

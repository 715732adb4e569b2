/*
 * A non-generic ScriptableEvent<Vector2>, so the editor's Create menu can make it as an asset.
 */
using UnityEngine;

namespace RenteVio.Internal.DataBank.BasicTypes
{
    [CreateAssetMenu(fileName = "Vector2ScriptableEvent", menuName = Constants.ToolPath + "/Event/Vector2ScriptableEvent")]
    public class Vector2ScriptableEvent : ScriptableEvent<Vector2>
    {
    }
}

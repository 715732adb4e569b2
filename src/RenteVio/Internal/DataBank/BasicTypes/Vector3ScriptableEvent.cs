/*
 * A non-generic ScriptableEvent<Vector3>, so the editor's Create menu can make it as an asset.
 */
using UnityEngine;

namespace RenteVio.Internal.DataBank.BasicTypes
{
    [CreateAssetMenu(fileName = "Vector3ScriptableEvent", menuName = Constants.ToolPath + "/Event/Vector3ScriptableEvent")]
    public class Vector3ScriptableEvent : ScriptableEvent<Vector3>
    {
    }
}

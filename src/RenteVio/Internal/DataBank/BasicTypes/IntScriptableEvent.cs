/*
 * A non-generic ScriptableEvent<int>, so the editor's Create menu can make it as an asset.
 */
using UnityEngine;

namespace RenteVio.Internal.DataBank.BasicTypes
{
    [CreateAssetMenu(fileName = "IntScriptableEvent", menuName = Constants.ToolPath + "/Event/IntScriptableEvent")]
    public class IntScriptableEvent : ScriptableEvent<int>
    {
    }
}

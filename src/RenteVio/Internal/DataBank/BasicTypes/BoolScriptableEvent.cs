/*
 * A non-generic ScriptableEvent<bool>, so the editor's Create menu can make it as an asset.
 */
using UnityEngine;

namespace RenteVio.Internal.DataBank.BasicTypes
{
    [CreateAssetMenu(fileName = "BoolScriptableEvent", menuName = Constants.ToolPath + "/Event/BoolScriptableEvent")]
    public class BoolScriptableEvent : ScriptableEvent<bool>
    {
    }
}

/*
 * A non-generic ScriptableEvent<float>, so the editor's Create menu can make it as an asset.
 */
using UnityEngine;

namespace RenteVio.Internal.DataBank.BasicTypes
{
    [CreateAssetMenu(fileName = "FloatScriptableEvent", menuName = Constants.ToolPath + "/Event/FloatScriptableEvent")]
    public class FloatScriptableEvent : ScriptableEvent<float>
    {
    }
}

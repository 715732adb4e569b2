/*
 * A non-generic ScriptableEvent<string>, so the editor's Create menu can make it as an asset.
 */
using UnityEngine;

namespace RenteVio.Internal.DataBank.BasicTypes
{
    [CreateAssetMenu(fileName = "StringScriptableEvent", menuName = Constants.ToolPath + "/Event/StringScriptableEvent")]
    public class StringScriptableEvent : ScriptableEvent<string>
    {
    }
}

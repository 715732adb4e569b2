/*
 * A non-generic ScriptableEvent<Quaternion>, so the editor's Create menu can make a rotation event
 * as an asset.
 */
using UnityEngine;

namespace RenteVio.Internal.DataBank.BasicTypes
{
    [CreateAssetMenu(fileName = "QuaternionScriptableEvent", menuName = Constants.ToolPath + "/Event/QuaternionScriptableEvent")]
    public class QuaternionScriptableEvent : ScriptableEvent<Quaternion>
    {
    }
}

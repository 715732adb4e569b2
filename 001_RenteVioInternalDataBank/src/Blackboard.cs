using UnityEngine;
using System.Collections.Generic;

namespace RenteVio.Internal.DataBank
{
    [CreateAssetMenu(menuName = Constants.ToolPath + "/Blackboard", fileName = "Blackboard")]
    public class Blackboard : ScriptableObject
    {
        /// <summary>
        /// Entries may repeat or be null, since the list is filled freely in the editor.
        /// </summary>
        public List<ScriptableData> dataKeys;
    }
}

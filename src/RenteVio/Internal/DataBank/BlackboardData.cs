using UnityEngine;
using System.Collections.Generic;

namespace RenteVio.Internal.DataBank
{
    [CreateAssetMenu(menuName = Constants.ToolPath + "/Blackboard", fileName = "Blackboard")]
    public class BlackboardData : ScriptableObject
    {
        /// <summary>
        /// Entries may repeat or be null, since the list is filled freely in the editor.
        /// </summary>
        public List<ScriptableData> dataKeys;

        /// <summary>
        /// Registers the preprocessors of each entry, then seeds its initial value where its key holds none.
        /// </summary>
        public void Load()
        {
            foreach (ScriptableData data in dataKeys)
            {
                if (data == null)
                    continue;

                data.LoadPreprocessors();
                data.Load();
            }
        }
    }
}

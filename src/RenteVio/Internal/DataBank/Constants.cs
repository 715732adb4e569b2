/*
 * Menu path prefix shared by the data bank's asset and component menus.
 */
using UnityEngine;

namespace RenteVio.Internal.DataBank
{
    public class Constants
    {
        public const string ToolPath = "RenteVio/Databank";
    }
}

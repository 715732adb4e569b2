// The host's scene: what a scene file and the Resources folder would hold, built in code.
using UnityEngine;

namespace Host
{
    public static class HostScene
    {
        public static void Load()
        {
            EngineHost.LoadScene("Main", Build, typeof(RenteVio.Internal.DataBank.ScriptableData).Assembly);
        }

        static void Build()
        {
            DataBankScene.Build();
            MetaScene.Build();
            GameScene.Build();
        }
    }
}

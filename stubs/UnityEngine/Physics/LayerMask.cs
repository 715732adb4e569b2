// Stand-in for UnityEngine: LayerMask, over the layer table that the host fills (EngineHost.SetLayer).
using System;

namespace UnityEngine
{
    [Serializable]
    public struct LayerMask
    {
        // Unity's built-in layers exist in every project; the host names the rest.
        private static readonly string[] s_BuiltIn = { "Default", "TransparentFX", "Ignore Raycast", null, "Water", "UI" };
        private static readonly string[] s_Names = new string[32];

        static LayerMask() => ResetLayers();

        /// <summary>Host: names layer <paramref name="index"/> (0..31); null or empty clears it.</summary>
        internal static void SetLayerName(int index, string name)
        {
            if (index < 0 || index > 31) throw new ArgumentOutOfRangeException(nameof(index), "Layer index must be 0..31.");
            s_Names[index] = string.IsNullOrEmpty(name) ? null : name;
        }

        /// <summary>Host reset: only the built-in layers stay named.</summary>
        internal static void ResetLayers()
        {
            Array.Clear(s_Names, 0, s_Names.Length);
            Array.Copy(s_BuiltIn, s_Names, s_BuiltIn.Length);
        }

        private int m_Mask;

        public int value
        {
            get => m_Mask;
            set => m_Mask = value;
        }

        public static implicit operator int(LayerMask mask) => mask.m_Mask;
        public static implicit operator LayerMask(int intVal) => new LayerMask { m_Mask = intVal };

        /// <summary>The index of the named layer, or -1 when no layer has that name.</summary>
        public static int NameToLayer(string layerName)
        {
            if (layerName == null) return -1;
            for (int i = 0; i < s_Names.Length; i++)
                if (s_Names[i] == layerName) return i;
            return -1;
        }

        /// <summary>The mask of the named layers; names no layer has are skipped.</summary>
        public static int GetMask(params string[] layerNames)
        {
            if (layerNames == null) throw new ArgumentNullException(nameof(layerNames));
            int mask = 0;
            foreach (string n in layerNames)
            {
                int layer = NameToLayer(n);
                if (layer != -1) mask |= 1 << layer;
            }
            return mask;
        }
    }
}

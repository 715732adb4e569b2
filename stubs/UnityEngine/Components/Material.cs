// Stand-in for UnityEngine: Material, keeping its named colour properties ("_Color" is its colour).
using System.Collections.Generic;

namespace UnityEngine
{
    public class Material : Object
    {
        private Dictionary<string, Color> m_Colors = new Dictionary<string, Color>();

        public Material() { }

        /// <summary>A copy of <paramref name="source"/> with its properties.</summary>
        public Material(Material source)
        {
            name = source.name;
            m_Colors = new Dictionary<string, Color>(source.m_Colors);
        }

        /// <summary>The main colour, the "_Color" property (white until set).</summary>
        public Color color
        {
            get => GetColor("_Color");
            set => SetColor("_Color", value);
        }

        public void SetColor(string name, Color value) => m_Colors[name] = value;

        public Color GetColor(string name) => m_Colors.TryGetValue(name, out Color c) ? c : name == "_Color" ? Color.white : Color.clear;
    }
}

using System.Collections.Generic;
using UnityEngine;

namespace LevityDefender
{
    /// <summary>
    /// Keeps the list it is given, not a copy, so edits to CommonOptions.SkinsColorStages show here.
    /// </summary>
    public class SkinsStagesProvider : ISkinsStagesProvider
    {
        private readonly List<Color> skinsColorStages;

        public SkinsStagesProvider(List<Color> skinsColorStages)
        {
            this.skinsColorStages = skinsColorStages;
        }
    }
}
